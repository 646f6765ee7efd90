/*
 * Bobs animationObject up and down from its starting local position and spins checkpoint around
 * its vertical axis at 90 degrees per second.
 */
using UnityEngine;


public class CheckpointAnimation : MonoBehaviour {
	public GameObject checkpoint;
	public GameObject animationObject;

	public Vector3 speed;
	public Vector3 positionValue;

	private Vector3 startLocalPosition;

	private float rotationSpeed = 90f;

	// Use this for initialization
	void Start () {
		// The start position is captured once, and all later bobbing offsets are measured from it.
		this.startLocalPosition = new Vector3(this.animationObject.transform.localPosition.x, this.animationObject.transform.localPosition.y,  this.animationObject.transform.localPosition.z);
	}
	

	void Update () {
		// Only y is used, and a height of zero turns bobbing off. For example, with speed.y 1 and
		// positionValue.y 0.5, the object rises 0.5 over 0.5 s and then falls back.
		if(this.animationObject && this.positionValue.y != 0)
			this.animationObject.transform.localPosition = new Vector3(this.startLocalPosition.x ,this.startLocalPosition.y + Mathf.PingPong(Time.time * this.speed.y , this.positionValue.y), this.startLocalPosition.z);

		if(this.checkpoint)
            this.checkpoint.transform.Rotate(0,rotationSpeed * Time.deltaTime, 0);
        
	}

}
