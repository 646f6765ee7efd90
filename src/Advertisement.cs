/*
 * Holds the ad state in static fields so callers need no reference. Start records the instance and
 * sizes both banners from the screen width. showAd lets only every third eligible call through to
 * a StartApp interstitial.
 */
using UnityEngine;

public class Advertisement : MonoBehaviour {
    public static float banner1Height = 120;
    public static float banner2Height = 120;
    public static float AD_WIDTH;
    public static float AD_HEIGHT;
    public static Advertisement INSTANCE;
    public static int addType = 2;
    public static bool firstShow = true;
    private static bool startAppIsAvailable = false;
    private static int adCount = 0;
    private const int adTargetCount = 3;
	void Start () {
        INSTANCE = this;
        // The height keeps a 240:1456 ratio to the screen width, so a 1456-pixel-wide screen gives
        // 240 and a 728-pixel one gives 120.
        AD_HEIGHT = 240f * Screen.width / 1456;
        banner1Height = AD_HEIGHT;
        banner2Height = AD_HEIGHT;
        if (Application.isEditor) return;
        startAppIsAvailable = true;
    }

    void Update()
    {
    }

    public static void showAd()
    {
        if (Application.isEditor) return;
        // Unless the server allows first-level ads, the first call only clears firstShow and shows
        // nothing.
        if (!Server.ShowFirstLevelAds() && firstShow)
        {
            firstShow = false;
            return;
        }
        // Every adTargetCount-th call shows a StartApp interstitial, when the server allows it.
        if (!startAppIsAvailable || !Server.ShowStartapp()) return;
        adCount++;
        // With adTargetCount at 3, the first and second eligible calls only count up, and the
        // third resets the count to 0 and shows the ad.
        if (adCount < adTargetCount) return;
        adCount = 0;
        StartApp.StartAppWrapper.showAd();
    }



    public static void ShowNoSkipAd()
    {

    }

    public static void showAdAfterClick()
    { 
    }


    public static void ShowBanner1()
    {
    }

    public static void ShowBanner2()
    {

    }



    public static void HideBanner1()
    {
        
    }

    public static void HideBanner2()
    {

    }



}
