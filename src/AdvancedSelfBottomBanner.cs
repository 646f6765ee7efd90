using UnityEngine;
using System.Collections;

#if UNITY_5_3_OR_NEWER
using UnityEngine.SceneManagement;
#endif

public class AdvancedSelfBottomBanner : AdvancedSelfBottomBannerServer {
	
	private int WINTER = 1;
	private int TRACTOR = 2;
	private int FARM4x4 = 3;
	private int REAL_BUS = 500;
	private int REAL_TAXI = 711;
	private int REAL_FIRE = 998;
	private int TEST = 100;
	
	public int bannerId;

	
	public int depth = -10;
	
	private bool visible = false;
	
	private float animationPercent;
	
	private static int DOWNLOAD_COUNT = 0;
	
	private string screen = "";
	
	void Start () {
		
		if (!AdvancedSelfBottomBannerServer.bannerTexture) {
			
			bannerId = REAL_TAXI;
			
			DOWNLOAD_COUNT++;
			
			settingsUrl = settingsUrl + ".php?idp="+ bannerId +"&cid="+ DOWNLOAD_COUNT +"&app="+ Application.identifier;
			
			print("AdvancedSelfBottomBanner settingsUrl: " + settingsUrl);
			
			StartCoroutine ("DownloadSettings");
			
		}
		
	}

	void Update () { 
		
	}
	
	void ShowBanner() {
	}

	void OnGUI() {

		if (!visible)

			return;
	
		GUI.depth = depth;
			
		if (AdvancedSelfBottomBannerServer.bannerTexture) {
		
			float width 	= Screen.width;
			float height 	= (AdvancedSelfBottomBannerServer.bannerTexture.height * width) / AdvancedSelfBottomBannerServer.bannerTexture.width;
			
			Rect bannerRect = new Rect(Screen.width - width, Screen.height - height * animationPercent, width, height);
		
			GUI.DrawTexture (bannerRect, AdvancedSelfBottomBannerServer.bannerTexture);
			
			if (GUI.Button(new Rect(Screen.width - width, Screen.height - height, width, height), "")) GoToMarket();
			
		}
		
	}
	
	public void Show (bool animation = false, string screenName = "") {
		
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Advanced Bottom Show Banner: " + AdvancedSelfBottomBannerServer.gameURL + " " + screenName);
		
		if (animation && AdvancedSelfBottomBannerServer.bannerTexture) {
		
			animationPercent = 0;
			
			Hashtable arguments = iTween.Hash (
				
			"from", 0f,
			"to", 1f,
			"time", .5f,
			"delay", .5f,
			"easeType", iTween.EaseType.spring,
			"onupdate", "updateNewValue",
			"oncomplete", "TweenMoveFinished"
			
			);
			
			iTween.ValueTo(gameObject, arguments);
		
		} else {
		
			animationPercent = 1;
			
		}
		
		visible = true;
	
		this.screen = screenName;
	}
	
	public void Hide() {
		
		visible = false;
		
	}
	
	private void TweenMoveFinished() {
		
	}

    public void updateNewValue(float  newValue) {
	   
		animationPercent = newValue;
    }
	
	private void GoToMarket() {
	
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Advanced Bottom Go To Market: " + AdvancedSelfBottomBannerServer.gameURL + " " + screen);
		
        Application.OpenURL("market://details?id=" + System.Uri.EscapeDataString(AdvancedSelfBottomBannerServer.gameURL));
		
	}

}
