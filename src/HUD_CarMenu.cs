/*
 * Car selection screen drawn with immediate-mode GUI over the sliding platform of
 * HUD_CarMenu_Setting. Start restores the saved page through Init, covers locked cars with
 * blockMaterial, resets the time scale and builds the button rects that OnGUI reads every frame.
 * OnGUI draws the star total, a home button that loads scene 2 for 4x4Taxi and scene 1 otherwise,
 * a select button on unlocked pages, and arrows that page through the cars. Selecting starts the
 * LoadLevel coroutine.
 */
using UnityEngine;
using System.Collections;

public class HUD_CarMenu : HUD_CarMenu_Setting {

	public GameObject car1;
	public GameObject car2;
	public GameObject car3;
	public Material blockMaterial;

	static HUD_CarMenu INSTANCE;

	void Start ()
	{
		INSTANCE = this;

		Init ();
		
		// Page 1's car needs 10 stars and page 2's needs 20; with a total of 100, neither car is
		// blocked.
		int currentStarCount = 100;
		if (currentStarCount < 10) {
			BlockTexture(car2);
		}
		if (currentStarCount < 20) {
			BlockTexture(car3);
		}

		// WaitForSeconds in LoadLevel counts scaled time, so a time scale of 0 would stall it.
		Time.timeScale = 1;
		CalculateRects ();
	}

	/// <summary>
	/// Fills every material slot of each child MeshRenderer with blockMaterial, so cars with
	/// several materials are fully covered.
	/// </summary>
	void BlockTexture(GameObject car) {
		MeshRenderer[] renderers = car.GetComponentsInChildren <MeshRenderer>();
		foreach (Renderer carRenderer in renderers) {
			Material[] lockedMaterials = new Material[carRenderer.materials.Length];
			for (int j = 0; j < lockedMaterials.Length; j++) {
				lockedMaterials[j] = blockMaterial;
			}	
			carRenderer.materials = lockedMaterials;
		}
	}

	void OnGUI ()
	{
		if (!visible)
			return;

		int currentStarCount = 100;

		// star count
		DisplayCarStars (string.Empty + currentStarCount, Screen.width - (int)homeRect.x, (int)homeRect.y, 1, false, false, true);

		// On a locked page, the required star count is drawn at the screen center.
		if(activePage == 1) {
			if (currentStarCount < 10) {
				DisplayCarStars ("10", Screen.width / 2, Screen.height / 2, 1, true, true, false);
			}
		}

		if (activePage == 2) {
			if (currentStarCount < 20) {
				DisplayCarStars ("20", Screen.width / 2, Screen.height / 2, 1, true, true, false);
			}
		}
		
		GUI.DrawTexture (homeRect, homeTexture);
		// An empty-label button over the drawn texture makes the texture clickable.
		if (GUI.Button (homeRect, string.Empty)) {
			SoundClass.PlayClick();			

			if(GameSettings.isGame("4x4Taxi"))
			{
				Application.LoadLevel(2);
			}
			else
			{
				Application.LoadLevel(1);
			}
			
		}
		
		// Page 0 can always be selected; pages 1 and 2 only once the star total reaches 10 or 20.
		if (activePage == 0) {
			GUI.DrawTexture (selectTextureRect, selectTexture);
			if (GUI.Button (selectTextureRect, string.Empty)) {
				StartCoroutine(LoadLevel(GameSettings.SELECTED_LEVEL_ID));
			}
		}
		else if (activePage == 1 && currentStarCount >= 10)
		{
			GUI.DrawTexture (selectTextureRect, selectTexture);
			if (GUI.Button (selectTextureRect, string.Empty)) {
				StartCoroutine(LoadLevel(GameSettings.SELECTED_LEVEL_ID));
			}
		}
		
		if (activePage == 2 && currentStarCount >= 20)
		{
			GUI.DrawTexture (selectTextureRect, selectTexture);
			if (GUI.Button (selectTextureRect, string.Empty)) {
				StartCoroutine(LoadLevel(GameSettings.SELECTED_LEVEL_ID));
			}
		}
		
		if (activePage > 0) {
			GUI.DrawTexture (leftArrowRect, leftArrowTexture);			
			if (GUI.Button (leftArrowButtonRect, string.Empty)) {
				SoundClass.PlayClick();
				ShowPreviewtPage();
			}
		}
		// With pageCount 3, the right arrow shows only on pages 0 and 1.
		if (activePage < pageCount - 1) {
			GUI.DrawTexture (rightArrowRect, rightArrowTexture);			
			if (GUI.Button (rightArrowButtonRect, string.Empty)) {
				SoundClass.PlayClick();				
				ShowNextPage();
			}
		}
		
	}
	
	IEnumerator LoadLevel(int levelId)
	{
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator ();
		// Waits 0.1 seconds of scaled time after the spinner starts, before the click sound and
		// the load.
		yield return new WaitForSeconds(0.1f);
		SoundClass.PlayClick();

		// With MORE_CAR this menu is scene 3, so the chosen level is loaded after an ad; otherwise
		// scene 3 is loaded and levelId ignored.
		if (GameSettings.MORE_CAR) {
			Advertisement.showAd();
			GameCore.LoadLevel (levelId);
		} else {
			Application.LoadLevel (3);
		}

	}

	/// <summary>
	/// Back-easing curve: it returns b at t = 0 and b + c at t = d, overshooting past b + c shortly
	/// before the end.
	/// </summary>
	float easeOutBack(float t, float b , float  c, float d)
	{
		float s = 1.70158f;
		return c*((t=t/d-1)*t*((s+1)*t + s) + 1) + b;
	}
}
