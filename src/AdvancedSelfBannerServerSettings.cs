using UnityEngine;

public class AdvancedSelfBannerServerSettings : MonoBehaviour {

	public bool debug = false;
	
	/// <summary>
	/// Base address; the derived banner's Start appends ".php" and the query.
	/// </summary>
	public string settingsUrl = "http://promo-banners.example/_selfb/smart/banner";
	
	public string imageUrl = "http://promo-banners.example/_selfb/smart/images/";
	
	// Use this for initialization
	void Start () {
	
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
