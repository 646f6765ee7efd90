/*
 * Darkens the screen with a full-screen black texture that fades in and back out over one second
 * after FadeInFadeOut is called.
 */
using UnityEngine;
using System.Collections;

public class SceneFadeInOut : MonoBehaviour {

	const int guiDepth = -1000;
	
	const float duration = 0.5F;
	private Texture2D fadeTexture;
	private Color alphaColor;
	private float alpha = 0f;
	private bool fadeActive = false;
	private float startTime;
	
	void Start () {
		fadeTexture = new Texture2D(1, 1);
		fadeTexture.SetPixel(0, 0, Color.black);
		fadeTexture.Apply();
	}
	
	public void OnGUI() {
		// Zero alpha is the idle state, so nothing is drawn then.
		if (alpha == 0) {
			return;
		}
		
		alphaColor.a = alpha;
		GUI.color = alphaColor;
		GUI.depth = guiDepth;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
	}
	
	void Update () {
		if (!fadeActive) {
			return;
		}
		
		// PingPong makes alpha rise and then fall: after 0.25 s it is 0.5, after 0.5 s it is 1,
		// and after 0.75 s it is 0.5 again.
		alpha = Mathf.PingPong(Time.time - startTime, duration) / duration;
	}
	
	public void FadeInFadeOut() {
		Debug.Log ("FadeInFadeOut");
		startTime = Time.time;
		alpha = 0.0F;
		fadeActive = true;
		StartCoroutine(EndFade());
	}

	IEnumerator EndFade () {
		// Waits one full in-and-out cycle, 2 x 0.5 = 1 s, then clears the fade.
		yield return new WaitForSeconds(duration*2);
		fadeActive = false;
		alpha = 0.0F;
	}
}
