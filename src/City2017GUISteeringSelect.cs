/*
 * Runs the steering-choice screen that comes before the car picker. Start hides it, makes the
 * buttons transparent and swaps the two panels' positions. Show fades the name label in and then
 * opens both panels, which grow from zero size while their buttons fade in. Choosing arrow or
 * wheel stores the steering type and runs Hide, whose last tween calls ShowNextScreen to show the
 * car-select screen and destroy this one. The bottom banner shows a promotional sprite, and
 * pressing it opens that game's URL.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class City2017GUISteeringSelect : MonoBehaviour
{
	[SerializeField]
	private Image backImage;
	[SerializeField]
	private GameObject walletLabel;
	[SerializeField]
	private GameObject nameLabel;
	[SerializeField]
	private GameObject bottomBanner;
	[SerializeField]
	private GameObject leftPanel;
	[SerializeField]
	private GameObject rightPanel;
	[SerializeField]
	private GameObject leftButton1;
	[SerializeField]
	private GameObject leftButton2;
	[SerializeField]
	private GameObject rightButton;
	[SerializeField]
	private City2017GUIStartCarSelect carSelect;
	/// <summary>
	/// Set true in Start just before it is checked, so the panel swap always happens.
	/// </summary>
	private bool flipPosition;

	private void Start()
	{
		base.gameObject.SetActive(false);
		this.bottomBanner.active = false;
		this.leftPanel.SetActive(false);
		this.rightPanel.SetActive(false);
		// Zero-duration fades make the buttons fully transparent so ShowLeftPanel and
		// ShowRightPanel can fade them in.
		ShortcutExtensions46.DOFade(this.leftButton1.GetComponent<Image>(), 0f, 0f);
		ShortcutExtensions46.DOFade(this.leftButton1.GetComponent<Outline>(), 0f, 0f);
		ShortcutExtensions46.DOFade(this.leftButton2.GetComponent<Image>(), 0f, 0f);
		ShortcutExtensions46.DOFade(this.leftButton2.GetComponent<Outline>(), 0f, 0f);
		ShortcutExtensions46.DOFade(this.rightButton.GetComponent<Image>(), 0f, 0f);
		ShortcutExtensions46.DOFade(this.rightButton.GetComponent<Outline>(), 0f, 0f);
		this.flipPosition = true;
		if (this.flipPosition)
		{
			// Swaps the anchored positions, so each panel sits where the other was placed in the
			// scene.
			Vector2 leftPanelPosition = this.leftPanel.GetComponent<RectTransform>().anchoredPosition;
			this.leftPanel.GetComponent<RectTransform>().anchoredPosition = this.rightPanel.GetComponent<RectTransform>().anchoredPosition;
			this.rightPanel.GetComponent<RectTransform>().anchoredPosition = leftPanelPosition;
		}
	}

	public void Show()
	{
		City2017Stats.SendNewEvent("Screen - SteeringSelect - Show");
		this.bottomBanner.GetComponent<Image>().sprite = City2017SelfAds.GetBottomBannerSprite();
		this.walletLabel.GetComponent<Text>().text = "$ " + City2017DataStore.GetWallet().ToString("#,###0");
		// The label fades in from 1 s to 2 s, and the end of that fade calls ShowPanels.
		TweenSettingsExtensions.OnComplete<Tweener>(TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOFade(this.nameLabel.GetComponent<Text>(), 1f, 1f), 1f), new TweenCallback(this.ShowPanels));
	}

	public void ShowPanels()
	{
		this.leftPanel.SetActive(true);
		this.rightPanel.SetActive(true);
		this.ShowLeftPanel();
		this.ShowRightPanel();
	}

	public void ShowLeftPanel()
	{
		// Keeps the panel's current size, collapses it to 0x0 and tweens it back over 0.5 s. The
		// buttons wait 1 s and fade in over 0.5 s, after the panel has grown.
		Vector2 sizeDelta = this.leftPanel.GetComponent<RectTransform>().sizeDelta;
		this.leftPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, 0f);
		ShortcutExtensions46.DOSizeDelta(this.leftPanel.GetComponent<RectTransform>(), sizeDelta, 0.5f, false);
		this.leftPanel.SetActive(true);
		TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOFade(this.leftButton1.GetComponent<Image>(), 1f, 0.5f), 1f);
		TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOFade(this.leftButton1.GetComponent<Outline>(), 1f, 0.5f), 1f);
		TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOFade(this.leftButton2.GetComponent<Image>(), 1f, 0.5f), 1f);
		TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOFade(this.leftButton2.GetComponent<Outline>(), 1f, 0.5f), 1f);
	}

	public void ShowRightPanel()
	{
		// Same grow-from-zero pattern as ShowLeftPanel, for the single right button.
		Vector2 sizeDelta = this.rightPanel.GetComponent<RectTransform>().sizeDelta;
		this.rightPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, 0f);
		ShortcutExtensions46.DOSizeDelta(this.rightPanel.GetComponent<RectTransform>(), sizeDelta, 0.5f, false);
		this.rightPanel.SetActive(true);
		TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOFade(this.rightButton.GetComponent<Image>(), 1f, 0.5f), 1f);
		TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOFade(this.rightButton.GetComponent<Outline>(), 1f, 0.5f), 1f);
	}

	public void SelectArrow()
	{
		Debug.Log("SelectArrow");
		City2017Stats.SendNewEvent("Screen - SteeringSelect - Select - Arrow");
		City2017SoundManager.PlayButtonSound1();
		City2017UserSettings.SetSterringType(City2017UserSteeringType.Arrow);
		this.Hide();
	}

	public void SelectWheel()
	{
		City2017Stats.SendNewEvent("Screen - SteeringSelect - Select - Wheel");
		City2017SoundManager.PlayButtonSound1();
		City2017UserSettings.SetSterringType(City2017UserSteeringType.Wheel);
		this.Hide();
	}

	/// <summary>
	/// Timeline: the label fades from 0.5 s to 1.5 s, the panels and buttons from 0.5 s to 1 s, the
	/// banner slides down from 0.5 s, and the back image fades from 1.1 s to 1.6 s. The end of that
	/// last fade moves on to the next screen.
	/// </summary>
	private void Hide()
	{
		TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOFade(this.nameLabel.GetComponent<Text>(), 0f, 1f), 0.5f);
		this.HidePanels();
		this.HideBottomBanner();
		TweenSettingsExtensions.OnComplete<Tweener>(TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOFade(this.backImage, 0f, 0.5f), 1.1f), new TweenCallback(this.ShowNextScreen));
	}

	private void HidePanels()
	{
		TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOFade(this.leftPanel.GetComponent<Image>(), 0f, 0.5f), 0.5f);
		TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOFade(this.leftButton1.GetComponent<Image>(), 0f, 0.5f), 0.5f);
		TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOFade(this.leftButton1.GetComponent<Outline>(), 0f, 0.5f), 0.5f);
		TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOFade(this.leftButton2.GetComponent<Image>(), 0f, 0.5f), 0.5f);
		TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOFade(this.leftButton2.GetComponent<Outline>(), 0f, 0.5f), 0.5f);
		TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOFade(this.rightPanel.GetComponent<Image>(), 0f, 0.5f), 0.5f);
		TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOFade(this.rightButton.GetComponent<Image>(), 0f, 0.5f), 0.5f);
		TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOFade(this.rightButton.GetComponent<Outline>(), 0f, 0.5f), 0.5f);
	}

	private void HideBottomBanner()
	{
		// Drops the banner by 135 units scaled from a 540-pixel height, e.g. 270 on a 1080-pixel
		// screen.
		TweenSettingsExtensions.SetDelay<Tweener>(TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOMove(this.bottomBanner.transform, new Vector3(this.bottomBanner.transform.position.x, this.bottomBanner.transform.position.y - 135f * Screen.currentResolution.height / 540f, 0f), 0.5f, false), Ease.OutQuint), 0.5f);
	}

	public void ShowNextScreen()
	{
		// Activates the car-select object, which hid itself in its Start, before calling its Show,
		// then destroys this screen.
		this.carSelect.gameObject.SetActive(true);
		this.carSelect.Show();
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void GoToGooglePlay()
	{
		// Logs the banner URL, records a press event with the banner's code name, then opens the
		// URL.
		Debug.Log("GoToGooglePlay " + City2017SelfAds.GetBottomBannerGameURL());
		City2017Stats.SendNewEvent("Screen - SteeringSelect - Banner - Press: " + City2017SelfAds.GetBottomBannerCodeName());
		Application.OpenURL(City2017SelfAds.GetBottomBannerGameURL());
	}
}
