/*
 * Shows a full-screen promotional overlay with a centred banner image fetched from a web server.
 * If the shared static texture is not yet held, Start fetches a settings text and then the image;
 * otherwise it lays out the held texture at once. The settings text is split on '*', with the
 * first part used as the store id and the second as the image name. OnGUI draws the overlay,
 * banner and close area, and tapping the banner opens the store page.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using GameAnalyticsSDK;

public class SelfBanner: MonoBehaviour {

    public bool debug;
    public int depth;
    private static string gameURL = string.Empty;
    public static Texture bannerTexture;
    protected Rect backRect;
    private Rect bannerRect = new Rect(0, 0, 0, 0);
    private Rect closeRect = new Rect(0, 0, 0, 0);
    public static bool firstDisplay = true;
    private bool visible = true;
    private string settingsUrl = "http://promo.example/_selfb/banner_";
    private string imageUrl = "http://promo.example/_selfb/images/";
    public Texture2D overlayTexture;
    public int bannerId;
    public bool displayTest;
    private string imageUrlTemp = "http://promo.example/_selfb/images/";

    // Use this for initialization
    void Start() {
        if (!bannerTexture) {
            // Each instance appends the query once, giving
            // banner_.php?idp=<bannerId>&app=<application id>.
            settingsUrl += ".php?idp=" + bannerId + "&app=" + Application.identifier;
            StartCoroutine("DownloadSettings");
        } else {
            ShowBanner();
        }
    }

    void ShowBanner() {
        // Saves the promoted id in PlayerPrefs and sends an analytics design event before laying
        // out the rectangles.
        PlayerPrefs.SetString("Promo url", gameURL);
        GameAnalytics.NewDesignEvent("Promo ShowBanner: " + gameURL);

        backRect = new Rect(0, 0, Screen.width, Screen.height);
        // The banner height starts at half the screen, capped at the texture's own height, and the
        // width follows the texture's aspect. For example, a 1920x1080 screen with an 800x600
        // texture gives height 540, width 720, x 600 and y 270.
        bannerRect.height = Mathf.Floor(Screen.height * 0.5f);

        if (bannerRect.height > bannerTexture.height) {
            bannerRect.height = bannerTexture.height;
        }

        bannerRect.width = bannerTexture.width * (bannerRect.height / bannerTexture.height);
        // If that width overflows the screen, the width is clamped to the screen and the height is
        // recomputed from the aspect.
        if (bannerRect.width > Screen.width) {
            bannerRect.width = Screen.width;
            bannerRect.height = bannerTexture.height * (bannerRect.width / bannerTexture.width);
        }
        bannerRect.x = Mathf.Floor(Screen.width / 2 - bannerRect.width / 2);
        bannerRect.y = Mathf.Floor(Screen.height / 2 - bannerRect.height / 2);

        // The close area is a square a tenth of the banner width at the banner's top-right corner;
        // a 720-wide banner gives 72.
        closeRect.height = closeRect.width = Mathf.Floor(bannerRect.width * 0.1f);
        closeRect.x = bannerRect.x + bannerRect.width - closeRect.width;
        closeRect.y = bannerRect.y;
    }

    IEnumerator DownloadSettings() {
        Debug.Log("DownloadTexture " + settingsUrl);
        WWW www = new WWW(settingsUrl);
        yield return www;
        if (!string.IsNullOrEmpty(www.error)) {
            Debug.Log(www.error);
        } else {
            string[] settings = www.text.Split(new char[] { '*' });
            gameURL = settings[0];
            // Element 1 becomes the image file name with .jpg added to the base image URL.
            imageUrl += settings[1] + ".jpg";
            StartCoroutine("DownloadTexture");
        }
    }

    IEnumerator DownloadTexture() {
        Debug.Log("DownloadTexture " + imageUrl);
        WWW www = new WWW(imageUrl);
        yield return www;
        if (!string.IsNullOrEmpty(www.error)) {
            Debug.Log(www.error);
        } else {
            // In test mode the image URL is reset to its base and the settings are fetched again,
            // so the cycle repeats and replaces the shared texture each time.
            if (displayTest) {
                Debug.Log(www.texture.width);
                imageUrl = imageUrlTemp;
                bannerTexture = www.texture;
                ShowBanner();
                StartCoroutine("DownloadSettings");
            } else {
                bannerTexture = www.texture;
                ShowBanner();
            }
        }
    }

    void OnGUI() {
        // Once Close has run, this instance draws nothing more.
        if (!visible) {
            return;
        }
        GUI.depth = depth;
        GUI.DrawTexture(backRect, overlayTexture, ScaleMode.StretchToFill);

        if (bannerTexture) {
            GUI.DrawTexture(bannerRect, bannerTexture);
        }

        // The close button is tested before the banner button, so a tap in their shared corner
        // closes the banner without opening the store.
        if (GUI.Button(closeRect, string.Empty)) {
            Close();
        }
        if (GUI.Button(bannerRect, string.Empty)) {
            GoToMarket();
        }

        // An empty button over the whole overlay catches taps outside the banner and close areas.
        GUI.Button(backRect, string.Empty);
    }

    void GoToMarket() {
        Close();
        PlayerPrefsX.SetBool("Promo Click", true);
        GameAnalytics.NewDesignEvent("Promo banner go to shop: " + gameURL);
        Application.OpenURL("market://details?id=" + gameURL);
    }

    void Close() {
        visible = false;
        GameAnalytics.NewDesignEvent("Promo banner Close: " + gameURL);
    }
}
