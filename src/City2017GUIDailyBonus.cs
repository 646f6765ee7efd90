/*
 * Runs a five-step daily-reward streak screen. CheckBonus shrinks the loader away, and half a
 * second later GetActiveDay compares today's date with the last run date stored in PlayerPrefs. It
 * then continues the streak, restarts it at the first day, or skips to the start screen if the
 * reward was already shown today. AddBonus advances and stores the streak index, and a chain of
 * tween OnComplete callbacks reveals the panel, the days, the highlighted day and the play button.
 * Pressing the button (Hide) pays crash[activeDay] into the wallet, and HideComplete hands over to
 * the start screen and destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class City2017GUIDailyBonus : MonoBehaviour {

	[SerializeField] private Image backImage;
	[SerializeField] private GameObject playButton;
	[SerializeField] private GameObject walletLabel;
	[SerializeField] private GameObject nameLabel;
	[SerializeField] private GameObject bottomBanner;
	[SerializeField] private GameObject centerPanel;
	[SerializeField] private GameObject bottomLine;
	/// <summary>
	/// Both arrays are indexed by streak day 0 to dayCount-1 and need at least dayCount entries,
	/// since every loop here walks that range.
	/// </summary>
	[SerializeField] private GameObject[] dayCaption;
	[SerializeField] private GameObject[] payCaption;
	/// <summary>
	/// On colors mark the active day and Off colors the other days once shown. Disable colors are
	/// the dimmed state before the reveal and after the press.
	/// </summary>
	[SerializeField] private Color whiteOn;
	[SerializeField] private Color goldOn;
	[SerializeField] private Color whiteOff;
	[SerializeField] private Color goldOff;
	[SerializeField] private Color whiteDisable;
	[SerializeField] private Color goldDisable;

	/// <summary>
	/// Zero-based streak index in 0..dayCount-1, set by AddBonus and used both to highlight a
	/// caption and to pick the payout.
	/// </summary>
	private int activeDay;

	private int dayCount = 5;
	/// <summary>
	/// Number of days added to DateTime.Now wherever today's date is taken, so stored run dates and
	/// all comparisons are shifted by this amount.
	/// </summary>
	private int testDay = 11;

	private bool reset = false;

	[SerializeField] private City2017GUIStart guiStartScreen;
	/// <summary>
	/// Payout per streak day, read as crash[activeDay] when the button is pressed.
	/// </summary>
	[SerializeField] private float[] crash;

	[SerializeField] private GameObject loader;

	/// <summary>
	/// changeUI runs before Reset, so captions get their text before Reset dims them and moves the
	/// wallet and banner off their resting positions.
	/// </summary>
	void Start () {
		changeUI ();
		Reset ();
	}

	public void CheckBonus () {

		// The half-second scale-out matches the Invoke delay below, so the date check starts as
		// the loader is destroyed.
		loader.transform.DOScale (Vector3.zero, 0.5f).SetEase (Ease.OutQuint).OnComplete (DestroyLoader);

		Invoke ("GetActiveDay", 0.5f);
	}

	public void DestroyLoader () {
		Destroy (loader);
	}

	private void GetActiveDay () {
		DateTime today = DateTime.Now.AddDays (testDay);
		// A missing LastRunDay key means no run has been stored yet, and the streak starts at
		// index 0 through AddBonus(-1).
		if (PlayerPrefs.GetInt ("LastRunDay", -1) == -1 || reset) {
			Debug.Log ("GetActiveDay first run");
			PlayerPrefs.SetInt ("LastRunDay", today.Day);
			PlayerPrefs.SetInt ("LastRunMonth", today.Month);
			PlayerPrefs.SetInt ("LastRunYear", today.Year);
			AddBonus (-1);

		} else {
			DateTime lastRun = new DateTime (PlayerPrefs.GetInt ("LastRunYear", 1), PlayerPrefs.GetInt ("LastRunMonth", 1), PlayerPrefs.GetInt ("LastRunDay", 2000));
			DateTime nextDay = lastRun.AddDays (1);
			Debug.Log ("lastRun: " + lastRun);
			Debug.Log ("nextDay: " + nextDay);
			Debug.Log ("today: " + today);

			// Dates are compared field by field, so the time of day is ignored. For example, a
			// last run on 31 Jan gives nextDay 1 Feb, and a run on 1 Feb continues the streak from
			// LastBonusDay.
			if (nextDay.Day == today.Day && nextDay.Month == today.Month && nextDay.Year == today.Year) {
				int day = PlayerPrefs.GetInt ("LastBonusDay", 0);
				AddBonus (day);
			} else {
				// A second run on the same date shows no reward. Any other gap, such as two or
				// more days, restarts the streak.
				if (lastRun.Day == today.Day && lastRun.Month == today.Month && lastRun.Year == today.Year) {
					GoToNextScreen ();
				} else {
					ResetBonus ();
				}
			}
		}
	}

	/// <summary>
	/// Takes the previous streak index and stores the next one: day 4 becomes 5, which equals
	/// dayCount and wraps to 0, and day -1 becomes 0. Today's date is saved so the next launch
	/// compares against it.
	/// </summary>
	private void AddBonus (int day) {
		Debug.Log ("AddBonus");
		City2017Stats.SendNewEvent ("Screen - DailyBonus - Show");
		City2017Stats.SendNewEvent ("Screen - DailyBonus - Day: " + day);
		activeDay = day;
		activeDay++;
		if (activeDay == dayCount) activeDay = 0;

		PlayerPrefs.SetInt ("LastBonusDay", activeDay);

		DateTime today = DateTime.Now.AddDays (testDay);
		PlayerPrefs.SetInt ("LastRunDay", today.Day);
		PlayerPrefs.SetInt ("LastRunMonth", today.Month);
		PlayerPrefs.SetInt ("LastRunYear", today.Year);

		Show ();
	}

	private void ResetBonus () {
		Debug.Log ("ResetBonus");

		AddBonus (-1);
	}

	private void GoToNextScreen () {
		Debug.Log ("GoToNextScreen");

		City2017Stats.SendNewEvent ("Screen - DailyBonus - ShowNextScreen");

		// Slides the wallet and banner back by the offsets Reset applied, scaled from a 540-pixel
		// reference height, so a 1080-pixel screen moves them 120 and 270 units. HideComplete runs
		// when the banner tween ends, two seconds in.
		walletLabel.transform.DOMove (new Vector3 (walletLabel.transform.position.x, walletLabel.transform.position.y - 60f * Screen.currentResolution.height / 540f, 0f), 1f).SetEase (Ease.OutQuint).SetDelay (1f);
		bottomBanner.transform.DOMove (new Vector3 (bottomBanner.transform.position.x, bottomBanner.transform.position.y + 135f * Screen.currentResolution.height / 540f, 0f), 1f).SetEase (Ease.OutQuint).SetDelay (1f).OnComplete (HideComplete);
	}

	private void Reset () {
		centerPanel.SetActive (false);
		playButton.SetActive (false);
		bottomLine.SetActive (false);

		for (int i = 0; i < dayCount; i++) {
			dayCaption [i].GetComponent<Text> ().color = whiteDisable;
			payCaption [i].GetComponent<Text> ().color = goldDisable;
		}

		backImage.CrossFadeAlpha (1, 0, false);
		// The "#,###0" format prints the wallet with group separators and at least one digit, so
		// an empty wallet shows as "$ 0".
		walletLabel.GetComponent<Text> ().text = "$ " + City2017DataStore.GetWallet ().ToString ("#,###0");
		Color nameColor = nameLabel.GetComponent<Text> ().color;
		nameColor.a = 0f;
		nameLabel.GetComponent<Text> ().color = nameColor;

		// Moves both elements away from their resting spots, so Show or GoToNextScreen can slide
		// them back in by the same amounts.
		walletLabel.transform.position = new Vector3 (walletLabel.transform.position.x, walletLabel.transform.position.y + 60f * Screen.currentResolution.height / 540f, 0f);
		bottomBanner.transform.position = new Vector3 (bottomBanner.transform.position.x, bottomBanner.transform.position.y - 135f * Screen.currentResolution.height / 540f, 0f);
	}

	private void Show () {
		bottomBanner.GetComponent<Image> ().sprite = City2017SelfAds.GetBottomBannerSprite ();

		walletLabel.transform.DOMove (new Vector3 (walletLabel.transform.position.x, walletLabel.transform.position.y - 60f * Screen.currentResolution.height / 540f, 0f), 1f).SetEase (Ease.OutQuint).SetDelay (1f);
		bottomBanner.transform.DOMove (new Vector3 (bottomBanner.transform.position.x, bottomBanner.transform.position.y + 135f * Screen.currentResolution.height / 540f, 0f), 1f).SetEase (Ease.OutQuint).SetDelay (1f);

		// The name fades in once the slides have finished. Its OnComplete then starts the chained
		// reveal of the panel, days, active day, bottom line and button.
		nameLabel.GetComponent<Text>().DOFade(1f, 1f).SetDelay(2f).OnComplete(ShowCenterPanel);
	}

	public void ShowCenterPanel () {
		Vector2 panelSize = centerPanel.GetComponent<RectTransform> ().sizeDelta;
		// Keeps the panel's full size, collapses its width to zero and tweens it back, so the
		// panel opens sideways. ShowBottomLine does the same for the line.
		centerPanel.GetComponent<RectTransform> ().sizeDelta = new Vector2 (0f, panelSize.y);
		centerPanel.GetComponent<RectTransform> ().DOSizeDelta (panelSize, 0.50f).OnComplete (ShowDays);
		centerPanel.SetActive (true);
	}

	public void ShowDays () {
		// Each caption starts 0.2 s after the previous one, and the last Off fade ends at 1.8 s.
		// That is before the 2 s delay in ShowDay, so the active day's On color is not
		// overwritten.
		for (int i = 0; i < dayCount; i++) {
			dayCaption[i].GetComponent<Text>().DOColor(whiteOff, 1f).SetDelay(0.2f * i);
			payCaption[i].GetComponent<Text>().DOColor(goldOff, 1f).SetDelay(0.2f * i);
		}

		ShowDay ();
	}

	public void ShowDay () {
		dayCaption[activeDay].GetComponent<Text>().DOColor(whiteOn, 0.5f).SetDelay(2f);
		payCaption[activeDay].GetComponent<Text>().DOColor(goldOn, 0.5f).SetDelay(2f).OnComplete(ShowBottomLine);
	}

	public void ShowBottomLine () {
		Vector2 lineSize = bottomLine.GetComponent<RectTransform> ().sizeDelta;
		bottomLine.GetComponent<RectTransform> ().sizeDelta = new Vector2 (0f, lineSize.y);
		bottomLine.GetComponent<RectTransform> ().DOSizeDelta (lineSize, 0.3f).OnComplete (ShowButton);
		bottomLine.SetActive (true);
	}

	public void ShowButton () {
		Vector2 buttonSize = playButton.GetComponent<RectTransform> ().sizeDelta;
		// The button grows from zero in both dimensions, while the panel and line grow only in
		// width.
		playButton.GetComponent<RectTransform> ().sizeDelta = new Vector2 (0f, 0f);
		playButton.GetComponent<RectTransform> ().DOSizeDelta (buttonSize, 0.3f);
		playButton.SetActive (true);
	}

	public void Hide () {
		// One press pays: the shrinking button takes no more.
		playButton.GetComponent<Button> ().enabled = false;
		for (int i = 0; i < dayCount; i++) {
			dayCaption[i].GetComponent<Text>().DOColor(whiteDisable, 0.5f);
			payCaption[i].GetComponent<Text>().DOColor(goldDisable, 0.5f);
		}

		nameLabel.GetComponent<Text>().DOFade(0f, 1f);

		// The panel collapses after the button and line have shrunk, and its completion runs
		// HideComplete one second after the press.
		playButton.GetComponent<RectTransform> ().DOSizeDelta (Vector2.zero, 0.5f);
		bottomLine.GetComponent<RectTransform> ().DOSizeDelta (new Vector2 (0f, bottomLine.GetComponent<RectTransform> ().sizeDelta.y), 0.5f);
		centerPanel.GetComponent<RectTransform> ().DOSizeDelta (new Vector2 (0f, centerPanel.GetComponent<RectTransform> ().sizeDelta.y), 0.5f).SetDelay(0.5f).OnComplete (HideComplete);

		// The payout is made at press time, before the closing tweens end, and the wallet label is
		// refreshed at once.
		City2017DataStore.AddMoney (crash [activeDay]);
		walletLabel.GetComponent<Text> ().text = "$ " + City2017DataStore.GetWallet ().ToString ("#,###0");

		City2017SoundManager.PlayButtonSound1 ();
	}

	public void HideComplete () {
		// The start screen is activated before Show is called on it. This object is then
		// destroyed, so the reward flow runs once per instance.
		guiStartScreen.gameObject.SetActive(true);
		guiStartScreen.Show();
		Destroy (gameObject);
	}

	public void GoToGooglePlay () {
		Debug.Log ("GoToGooglePlay " + City2017SelfAds.GetBottomBannerGameURL ());

		// Logs which banner was pressed before opening its store URL.
		City2017Stats.SendNewEvent ("Screen - DailyBonus - Banner - Press: " + City2017SelfAds.GetBottomBannerCodeName());

		Application.OpenURL (City2017SelfAds.GetBottomBannerGameURL ());
	}

	public void changeUI() {
		bottomBanner.active = false;

		for (int i = 0; i < dayCount; i++) {
			// Captions are numbered from 1, while the array indices start at 0.
			dayCaption [i].GetComponent<Text> ().text = "第"+(i+1)+"天";
		}
	}
}
