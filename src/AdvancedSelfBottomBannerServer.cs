/*
 * Runs the same two-step download as the side banner's server, but with its own static gameURL and
 * bannerTexture, so the bottom banner gets a separate link and image. DownloadSettings parses the
 * reply and then starts DownloadTexture. If either request fails, the texture stays unset and
 * OnGUI draws nothing.
 */
using UnityEngine;
using System.Collections;

public class AdvancedSelfBottomBannerServer : AdvancedSelfBottomBannerServerSettings {
	
	public static string gameURL = "";
	
	protected static Texture bannerTexture;

    IEnumerator DownloadSettings()
    {
		
		if (debug) print ("DownloadSettings " + settingsUrl);
		
        WWW www = new WWW(settingsUrl);

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
			if (debug) print ("DownloadSettings error " + www.error);
        }
        else
        {
			
			// Unlike the other messages in this class, the raw reply is logged even when debug is
			// off.
			print ("DownloadSettings: " + www.text);
			
			string[] settingsArr = www.text.Split('*');
			
			if (settingsArr.Length < 2)
			{
				if (debug) print ("DownloadSettings error: unexpected response");
				yield break;
			}
			
			gameURL = settingsArr[0];
			
			imageUrl = imageUrl + settingsArr[1] + ".png";
			
			if (debug) print ("DownloadSettings gameURL: " + gameURL);

        	if (debug) print ("DownloadSettings imageUrl: " + imageUrl);
            
            StartCoroutine("DownloadTexture");

        }

    }
	
	IEnumerator DownloadTexture() {
	
		if (debug) print ("DownloadTexture " + imageUrl);
		
		WWW www = new WWW(imageUrl);

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
			if (debug) print ("DownloadSettings error " + www.error);
        }
        else
        {

            bannerTexture = www.texture;

        }
		
	}
		
}
