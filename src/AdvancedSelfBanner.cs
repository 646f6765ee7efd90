using UnityEngine;
using System.Collections;

#if UNITY_5_3_OR_NEWER
using UnityEngine.SceneManagement;
#endif

public class AdvancedSelfBanner : AdvancedSelfBannerServer {
	
	private int WINTER = 1;
	private int TRACTOR = 2;
	private int FARM4x4 = 3;
	private int REAL_BUS = 500;
	private int REAL_TAXI = 711;
	private int REAL_FIRE = 998;
	
	private int bannerId;

	public int depth;
	
	private bool visible = false;
	
	private float animationPercent;
	
	private static int DOWNLOAD_COUNT = 0;
	
	private static AdvancedSelfBottomBanner bottomBanner;
	
	private string screen = "";

	void Start () {
		
		if (AdvancedSelfBannerServer.bannerTexture && bottomBanner) {
			
			return;
			
		}
		
		bannerId = REAL_TAXI;
		
		if (!bottomBanner) {
		
			bottomBanner = this.gameObject.AddComponent<AdvancedSelfBottomBanner>();
		
			bottomBanner.bannerId = bannerId;
		
		}
		
		if (!AdvancedSelfBannerServer.bannerTexture) {
			
			DOWNLOAD_COUNT++;
			
			settingsUrl = settingsUrl + ".php?idp="+ bannerId +"&cid="+ DOWNLOAD_COUNT +"&app="+ Application.identifier;
			
			print("AdvancedSelfBanner settingsUrl: " + settingsUrl);
			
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
		
		if (AdvancedSelfBannerServer.bannerTexture) {
		
			float width 	= (Screen.width - CoreSettings.scaleY(960)) / 2;
			float height 	= (AdvancedSelfBannerServer.bannerTexture.height * width) / AdvancedSelfBannerServer.bannerTexture.width;
			
			Rect bannerRect = new Rect(Screen.width - width * animationPercent, (Screen.height-height)/4, width, height); 
		
			GUI.DrawTexture (bannerRect, AdvancedSelfBannerServer.bannerTexture); 
			
			if (GUI.Button(new Rect(Screen.width - width, (Screen.height-height)/4, width, height), "")) GoToMarket();
			
		}
			
	}
	
	public void Show (bool animation = false, string screenName = "") {
		
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Advanced Show Banner: " + AdvancedSelfBannerServer.gameURL + " " + screenName);
		
		if (animation && AdvancedSelfBannerServer.bannerTexture) {
		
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
		
		this.screen = screenName;
		
		visible = true; 
		
		bottomBanner.Show(animation, screenName);
		
	}
	
	public void Hide() {
		
		visible = false;
		
		bottomBanner.Hide();
		
	}
	
	private void TweenMoveFinished() {
		
	}

    public void updateNewValue(float newValue) {
	   
		animationPercent = newValue;
    }

	private void GoToMarket() {
		
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Advanced Go To Market: " + AdvancedSelfBannerServer.gameURL + " " + screen);
		
        Application.OpenURL("market://details?id=" + System.Uri.EscapeDataString(AdvancedSelfBannerServer.gameURL));

	}

}
