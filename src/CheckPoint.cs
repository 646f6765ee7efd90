/*
 * Hides its own renderer and, when an object named Mesh_001 enters its trigger, records its
 * position and rotation as the level checkpoint.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour {

	void Start () {
        Renderer rend = GetComponent<Renderer>();
        rend.enabled = false;
	}

	void Update ()
    {
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Mesh_001")
            LevelCore.SetCheckPoint(gameObject.transform.position, gameObject.transform.eulerAngles);
    }
}
