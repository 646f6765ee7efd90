/*
 * Shared base for the car menu. It keeps the active page index, lays out GUI rects scaled with
 * CoreSettings.scaleY, and slides platformObject along x to show one car per page. Init must run
 * before paging: it restores the page from the "Car id" preference and snaps the platform to the
 * page's position. ShowNextPage and ShowPreviewtPage change the page, save it at once, and tween x
 * with iTween, which calls updateNewValue on each step and TweenMoveFinished at the end. The page
 * methods don't check bounds, so callers must keep the index between 0 and pageCount - 1.
 */
using UnityEngine;
using System.Collections;

public class HUD_CarMenu_Setting : HUD_Label {

	public bool visible = true;

	public GameObject platformObject;
    /// <summary>
    /// Platform x distance between neighbouring cars; page n sits at -n × stepX, so page 2 sits at
    /// -18 with the default 9.
    /// </summary>
    public float stepX = 9;
	
	// Positions
    protected float positionX;
	protected string title = "Select Level";
	

	protected int pageCount = 3;

	public Texture2D homeTexture;
	protected Rect homeRect;
	
	public Texture2D nextTexture;
	protected Rect nextRect;

	public Texture2D captionTexture;
	protected Rect captionRect;
	
	public Texture2D leftArrowTexture;	
	public Texture2D rightArrowTexture;
	protected Rect leftArrowRect;
	protected Rect rightArrowRect;
	protected Rect leftArrowButtonRect;
	protected Rect rightArrowButtonRect;
	
	public Texture2D blockTexture;
	protected Rect blockTextureRect;
	
	public Texture2D selectTexture;
	protected Rect selectTextureRect;

	protected Texture2D menuTexture;
	public Rect menuTextureRect;
	public Rect titleRect;
	
	protected float horizontalMargin;
	protected float verticalMargin;

	/// <summary>
	/// Static, so every instance shares it and it persists across scene loads while the app runs.
	/// </summary>
	protected static int activePage;
	/// <summary>
	/// Set while a slide runs, so arrow clicks during the 0.5 second tween are ignored.
	/// </summary>
	private bool isTweening;

	protected void CalculateRects () {	

		float groundWidget_width = 100;
		float groundWidget_height = 200;


		horizontalMargin = CoreSettings.scaleY (35);
		verticalMargin = CoreSettings.scaleY (35);

		float miniMapSize = CoreSettings.scaleY (225);
		
		// A 140-unit square centered in a 225-unit corner area, so its origin is (225 - 140) / 2 =
		// 42.5 scaled units from the top and left.
		homeRect = new Rect(miniMapSize / 2 - CoreSettings.scaleY (140) / 2, miniMapSize / 2 - CoreSettings.scaleY (140) / 2, CoreSettings.scaleY(140), CoreSettings.scaleY(140));
		
		// 390 by 114 button, centered horizontally, with its bottom edge 228 scaled units above
		// the screen bottom.
		selectTextureRect = new Rect (Screen.width / 2 - CoreSettings.scaleY (390) / 2, Screen.height - CoreSettings.scaleY (228) - CoreSettings.scaleY (114), CoreSettings.scaleY (390), CoreSettings.scaleY (114));
		
		leftArrowRect = new Rect (verticalMargin, Screen.height / 2 - CoreSettings.scaleY (leftArrowTexture.height) / 2,  CoreSettings.scaleY (leftArrowTexture.width),   CoreSettings.scaleY (leftArrowTexture.height));
		rightArrowRect = new Rect (Screen.width - CoreSettings.scaleY (rightArrowTexture.width) - verticalMargin, leftArrowRect.y, CoreSettings.scaleY (rightArrowTexture.width), CoreSettings.scaleY (rightArrowTexture.height));

		// The left hit area is twice the arrow texture's size and shares the arrow's center, so
		// taps just outside the arrow still count.
		leftArrowButtonRect = new Rect (verticalMargin - CoreSettings.scaleY (leftArrowTexture.width) / 2, Screen.height / 2 - CoreSettings.scaleY (leftArrowTexture.height * 2) / 2, CoreSettings.scaleY (leftArrowTexture.width * 2), CoreSettings.scaleY (leftArrowTexture.height * 2));
		rightArrowButtonRect = new Rect (Screen.width - CoreSettings.scaleY (rightArrowTexture.width) - verticalMargin - CoreSettings.scaleY (leftArrowTexture.width) / 2, leftArrowButtonRect.y, CoreSettings.scaleY (rightArrowTexture.width * 2), CoreSettings.scaleY (rightArrowTexture.height * 2));	
	}

	protected void Init() {
		activePage = PlayerPrefs.GetInt("Car id", 0);
		
		// Page 1 puts the platform at -stepX, which brings that car to x = 0.
		positionX = activePage * -stepX;
		platformObject.transform.position = new Vector3(positionX, 0, 0);
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	protected void ShowNextPage() {
		if(isTweening == true)
			return;
		
		isTweening = true;
		
		activePage++;
		PlayerPrefs.SetInt("Car id", activePage);
		
		float from = positionX;
		// Moving forward slides the platform left, for example from -9 to -18 when going from page
		// 1 to page 2.
		float to = positionX - stepX;
		
		// iTween calls the onupdate and oncomplete methods by name on gameObject, so those strings
		// must match updateNewValue and TweenMoveFinished.
		Hashtable args = iTween.Hash("from", from, "to", to, "time", 0.5f, "onupdate", "updateNewValue", "oncomplete", "TweenMoveFinished");
		iTween.ValueTo(gameObject, args);
	}
	
	protected void ShowPreviewtPage() {
		if(isTweening == true)
			return;
		
		isTweening = true;
		
		activePage--;
		PlayerPrefs.SetInt("Car id", activePage);
		
		float from = positionX;
		float to = positionX + stepX;
		
		Hashtable args = iTween.Hash("from", from, "to", to, "time", 0.5f, "onupdate", "updateNewValue", "oncomplete", "TweenMoveFinished");
		iTween.ValueTo(gameObject, args);
	}
	
	private void TweenMoveFinished() {
		isTweening = false;
	}
	
	public void updateNewValue(float newValue) {
		positionX = newValue;
		platformObject.transform.position = new Vector3(positionX, 0, 0);
	}
}
