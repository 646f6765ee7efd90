using UnityEngine;

public class GUIRotation : MonoBehaviour {
	[SerializeField]
	private Vector3 speed;

	void Start () {
	
	}

	void Update () {
		// Degrees per second on each local axis, scaled by deltaTime so the rate holds at any
		// frame rate.
		transform.Rotate( new Vector3( speed.x * Time.deltaTime , speed.y * Time.deltaTime , speed.z * Time.deltaTime ) ,Space.Self);
	}
}
