using UnityEngine;

public class AdvancedSelfBottomBannerServerSettings : MonoBehaviour {
	
	/// <summary>
	/// Defaults to true, so this banner's download steps are logged unless turned off.
	/// </summary>
	public bool debug = true;
	
	public string settingsUrl = "http://promo-banners.example/_selfb/smart/bottom_banner";
	
	public string imageUrl = "http://promo-banners.example/_selfb/smart/images/banner/";
	
	// Use this for initialization
	void Start () {
	
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
