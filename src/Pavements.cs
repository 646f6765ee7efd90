/*
 * Removes every MeshCollider on this object and its active children when the scene starts.
 */
using UnityEngine;

public class Pavements : MonoBehaviour {
	void Start () {
		MeshCollider[] meshColliders = GetComponentsInChildren<MeshCollider> ();
		foreach (MeshCollider item in meshColliders) {
			Destroy (item);
		}
	}

	void Update () {
	}
}
