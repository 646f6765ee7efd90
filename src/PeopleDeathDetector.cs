using UnityEngine;

/// <summary>
/// Every callback here is empty, so attaching this changes nothing.
/// </summary>
public class PeopleDeathDetector : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision col) {
	}
}
