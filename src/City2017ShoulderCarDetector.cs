using UnityEngine;

/// <summary>
/// Trigger volume for a shoulder; it is only ever invisible, so it is hidden at Start.
/// </summary>
public class City2017ShoulderCarDetector : MonoBehaviour {

	[SerializeField]
	private City2017ShoulderManager shoulderManager;

	// Use this for initialization
	void Start () {
		
		// This overrides any manager set in the inspector.
		shoulderManager = GetComponentInParent<City2017ShoulderManager> ();
		GetComponent<Renderer> ().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Any collider counts; the collider is not checked.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		shoulderManager.CarOnTriggerEnter ();
	}

	void OnTriggerExit(Collider other) {
		shoulderManager.CarOnTriggerExit ();
	}
}
