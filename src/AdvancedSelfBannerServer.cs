/*
 * Downloads a promo banner in two chained coroutines: DownloadSettings reads a '*'-separated reply
 * from settingsUrl, sets gameURL and extends imageUrl, and then starts DownloadTexture, which
 * loads the image into bannerTexture. Both results are static, so every instance shares them.
 */
using UnityEngine;
using System.Collections;

public class AdvancedSelfBannerServer : AdvancedSelfBannerServerSettings {
	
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

			// A reply such as "a.b*img7" gives gameURL "a.b" and the image file "img7.png"; any
			// fields after the second are ignored.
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
            	
            // The coroutine is started by its name as a string, so renaming DownloadTexture would
            // break this call without a compile error.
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
