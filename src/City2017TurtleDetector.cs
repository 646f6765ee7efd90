using UnityEngine;

public class City2017TurtleDetector : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		float distance = 100;
		Vector3 direction = Vector3.up;
		Ray ray = new Ray (transform.position, direction);
		ray = new Ray (transform.position, transform.forward);
	}
}
