using UnityEngine;

/// <summary>
/// Component with no behaviour; attaching it changes nothing.
/// </summary>
public class Live : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
