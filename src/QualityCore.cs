using UnityEngine;

public class QualityCore : MonoBehaviour {

	public Camera camera1;
	public Camera camera2;
	public Camera camera3;

	/// <summary>
	/// Set in Start, so it stays null for callers that run before this object's Start.
	/// </summary>
	public static QualityCore INSTANCE;
	/// <summary>
	/// Static, so the value is shared across scenes and instances.
	/// </summary>
	public static int QUALITY_TYPE;

	// Use this for initialization
	void Start () {
		INSTANCE = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public static void NextQuality() {
	}
	
	public static void ChangeCameraSettings() {
	}
}
