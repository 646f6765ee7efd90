using UnityEngine;

/// <summary>
/// Base class for HUD overlays, holding the IMGUI draw depth.
/// </summary>
public class HUD_Settings : MonoBehaviour {

	public int depth;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
