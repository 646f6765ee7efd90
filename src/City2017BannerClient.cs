using UnityEngine;

public class City2017BannerClient : MonoBehaviour {

	public static City2017BannerClient INSTANCE;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Always returns null; callers must handle a missing texture.
	/// </summary>
	public Texture GetBanner() {
		return null;
	}
}
