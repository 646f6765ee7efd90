using UnityEngine;

/// <summary>
/// Adds a trigger box at start and logs every object that enters it.
/// </summary>
public class Detector : MonoBehaviour {

	BoxCollider collider;
	// Use this for initialization
	void Start () {
		collider = gameObject.AddComponent<BoxCollider>();
		collider.isTrigger = true;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter(Collider other) {
		print("collision "+other.gameObject.name);
	}
}
