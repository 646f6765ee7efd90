/*
 * Logs the AudioListener components found on this object and its active children when the object
 * awakes. Each one is logged with its full hierarchy path and whether it is active and enabled.
 */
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

    public void Search() {
        var listeners = GetComponentsInChildren<AudioListener>(false);

        foreach (var listener in listeners) {
            Debug.Log(GetGameObjectPath(listener.gameObject.transform) + " : " + listener.isActiveAndEnabled);
        }
    }

    /// <summary>
    /// Walks up the parents to the root and prepends each name, so a listener three levels down is
    /// logged as Root/Player/Camera.
    /// </summary>
    string GetGameObjectPath(Transform transform)
    {
        string path = transform.name;
        while (transform.parent != null)
        {
            transform = transform.parent;
            path = transform.name + "/" + path;
        }
        return path;
    }
}
