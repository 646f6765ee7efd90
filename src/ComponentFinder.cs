using UnityEngine;

public class ComponentFinder : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
        
    }

    void Awake() {
        Search();
    }

    // Update is called once per frame
    void Update() {
        
    }

    /// <summary>
    /// Logs every AudioListener on this object or its active children with its full path, since a
    /// scene should hold only one enabled listener.
    /// </summary>
    public void Search() {
        var search = GetComponentsInChildren<AudioListener>(false);

        foreach (var sarch in search) {
            Debug.Log(GetGameObjectPath(sarch.gameObject.transform) + " : " + sarch.isActiveAndEnabled);
        }
    }

    string GetGameObjectPath(Transform transform)
    {
        string path = transform.name;
        // Walks up to the root, prepending each parent name, e.g. Root/Player/Main Camera.
        while (transform.parent != null)
        {
            transform = transform.parent;
            path = transform.name + "/" + path;
        }
        return path;
    }
}
