using UnityEngine;

public class RadarTargetActivator : MonoBehaviour {
	public RadarStarter radar;

	// Use this for initialization
	void Start () {
		// Registers this object as the radar target once, in Start; radar must be assigned in the
		// inspector.
		radar.SetTargetObject (gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
