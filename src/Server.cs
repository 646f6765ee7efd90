using UnityEngine;
using System.Collections;

public class Server : ServerSettings {

	/// <summary>
	/// Static, so the download runs once per app session even when scenes reload and a new Server
	/// starts.
	/// </summary>
	static bool firstRun = true;

	// Use this for initialization
	void Start () {
		if(!firstRun) {
			return;
		}
		firstRun = false;
		StartCoroutine("DownloadSettings");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	IEnumerator DownloadSettings() {
		// Sends the app identifier as the app query parameter.
		string url = serverURL + "?app=" + Application.identifier;
		WWW www = new WWW (url);
		yield return www;

		if(!string.IsNullOrEmpty (www.error)) {
			
			// Bağlantı xətası ola bilər ona görə serverdən ayarlar yüklənmədi.
			// Yekun sistem cari parametrləri saxlayacaq.
			
		}
		else {
			// Reply is '*'-separated; the first field controls first-level ads, the second
			// StartApp. A reply with fewer fields throws here.
			string[] settings = www.text.Split('*');
			
			// Only the exact text "false" turns a flag off; anything else keeps the current value.
			if(settings[0] == "false") {
				firstLevelAds = false;
			}
			if(settings[1] == "false") {
				startAppEnabled = false;
			}
		}
	}
	

	/*
	 * Məzmun:
	 * Show ads
	 */
	
	
	public static bool ShowFirstLevelAds() {
		return firstLevelAds;
	}
	
	public static bool ShowStartapp() {
		return startAppEnabled;
	}
}
