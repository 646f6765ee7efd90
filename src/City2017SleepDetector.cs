using UnityEngine;

public class City2017SleepDetector : MonoBehaviour {

	[SerializeField]
	private Rigidbody rBody;

	[SerializeField]
	private GameObject icon;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Shows the icon while the physics body is asleep.
		if (rBody.IsSleeping ()) {
			icon.SetActive (true);
		} else
			icon.SetActive (false);
	}
}
