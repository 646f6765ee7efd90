/*
 * Runs the garage screen where the player picks among owned cars and starts the engine. Start
 * hides the panel and stat bars, restores the saved car name from PlayerPrefs and, 0.1 s later,
 * builds the list of owned cars, loads the chosen one and fills its stat bars. ShowHome rebuilds
 * that list and plays Show's staged tweens, and the arrow buttons cycle carId through the list,
 * reloading the car and its stats. StartEngine saves the chosen name, fades the picker out and,
 * through the Show3dGui coroutine, brings up the 3D GUI and HUD, starts the game and deactivates
 * this object. carAvaliableNames, carCount and carId are shared state and must agree for the
 * indexing to hold.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class City2017GUIStartCarSelect : MonoBehaviour
{
	[SerializeField]
	private City2017HomeSpot homeSpot;
	[SerializeField]
	private Image backImage;
	[SerializeField]
	private Rigidbody carRigidbody;
	[SerializeField]
	private City2017CarManager carManager;
	[SerializeField]
	private string[] carPrefabNames;
	/// <summary>
	/// Names from carPrefabNames that count as owned, in prefab order. The first prefab is always
	/// added, so after a build the list has at least one entry.
	/// </summary>
	public List<string> carAvaliableNames = new List<string>();
	[SerializeField]
	private GameObject startEngineButton;
	[SerializeField]
	private GameObject engineImage;
	[SerializeField]
	private GameObject walletLabel;
	[SerializeField]
	private City2017GameCore gameCore;
	[SerializeField]
	private City2017GUI3D gui3D;
	[SerializeField]
	private City2017GUIHUD HUD;
	/// <summary>
	/// Index into carAvaliableNames of the car on show; the next and previous buttons wrap it
	/// around the list.
	/// </summary>
	[SerializeField]
	private int carId;
	/// <summary>
	/// Number of entries added to carAvaliableNames; the wrap checks in LoadNextCar and LoadPrevCar
	/// compare carId against it.
	/// </summary>
	[SerializeField]
	private int carCount;
	[SerializeField]
	private GameObject selectPanel;
	[SerializeField]
	private GameObject selectPanelBack;
	[SerializeField]
	private GameObject selectPanelLeftArrow;
	[SerializeField]
	private GameObject selectPanelRightArrow;
	[SerializeField]
	private GameObject selectPanelCaption;
	[SerializeField]
	private GameObject prevCarButton;
	[SerializeField]
	private GameObject nextCarButton;
	/// <summary>
	/// Name read from the Car_player_name key, used to find carId after each rebuild of the list.
	/// </summary>
	[SerializeField]
	private string activeCarName = string.Empty;
	[SerializeField]
	private GameObject speedBar;
	[SerializeField]
	private GameObject fuelBar;
	[SerializeField]
	private GameObject healtBar;

	private void Start()
	{
		this.selectPanel.active = false;
		this.prevCarButton.active = false;
		this.nextCarButton.active = false;
		this.speedBar.GetComponent<City2017HudCarStatBar>().Hide(0f, 0f);
		this.fuelBar.GetComponent<City2017HudCarStatBar>().Hide(0f, 0f);
		this.healtBar.GetComponent<City2017HudCarStatBar>().Hide(0f, 0f);
		this.speedBar.active = false;
		this.fuelBar.active = false;
		this.healtBar.active = false;
		// Falls back to the first prefab name when nothing is stored, and writes the name back so
		// the later GetString without a default in UpdateAvaliableCars finds a value.
		this.activeCarName = PlayerPrefs.GetString("Car_player_name", this.carPrefabNames[0]);
		PlayerPrefs.SetString("Car_player_name", this.activeCarName);
		// The car list is built 0.1 s later, while the screen is hidden right away until ShowHome
		// or Show brings it up.
		base.Invoke("CheckAvaliableCars", 0.1f);
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Adds owned cars without clearing the list or resetting carCount, so it fits only the single
	/// call from Start; UpdateAvaliableCars is the resetting form. A car counts as owned when its
	/// Car_&lt;name&gt;_is_bought flag is true, and index 0 always counts.
	/// </summary>
	private void CheckAvaliableCars()
	{
		int num = this.carPrefabNames.Length;
		for (int i = 0; i < num; i++)
		{
			if (PlayerPrefsX.GetBool("Car_" + this.carPrefabNames[i] + "_is_bought", false) || i == 0)
			{
				this.carAvaliableNames.Add(this.carPrefabNames[i]);
				this.carCount++;
			}
		}
		num = this.carAvaliableNames.Count;
		// The loop has no break, so if a name appears twice the last match sets carId; if none
		// matches, carId keeps the value it already had.
		for (int i = 0; i < num; i++)
		{
			if (this.activeCarName == this.carAvaliableNames[i])
			{
				this.carId = i;
			}
		}
		this.carManager.LoadHomeCar(this.carAvaliableNames[this.carId]);
		this.ShowCarStatistic(this.carAvaliableNames[this.carId]);
	}

	/// <summary>
	/// The home visit: the screen comes back with the cars bought since start, the HUD hidden and
	/// the car held at the home spot.
	/// </summary>
	public void ShowHome()
	{
		this.UpdateAvaliableCars();
		this.HideHud();
		this.Show();
	}

	/// <summary>
	/// Same build as CheckAvaliableCars, but it starts from an empty list and a zero count and
	/// rereads the saved name, so cars bought since the last visit appear. Example: prefabs A, B, C
	/// with only C bought gives [A, C] and carCount 2; a saved name C gives carId 1.
	/// </summary>
	private void UpdateAvaliableCars()
	{
		this.carCount = 0;
		string @string = PlayerPrefs.GetString("Car_player_name");
		Debug.Log("UpdateAvaliableCars name:" + @string);
		this.carAvaliableNames.Clear();
		this.activeCarName = @string;
		int num = this.carPrefabNames.Length;
		for (int i = 0; i < num; i++)
		{
			if (PlayerPrefsX.GetBool("Car_" + this.carPrefabNames[i] + "_is_bought", false) || i == 0)
			{
				this.carAvaliableNames.Add(this.carPrefabNames[i]);
				this.carCount++;
			}
		}
		num = this.carAvaliableNames.Count;
		for (int i = 0; i < num; i++)
		{
			if (this.activeCarName == this.carAvaliableNames[i])
			{
				this.carId = i;
			}
		}
		Debug.Log(string.Concat(new object[]
		{
			"UpdateAvaliableCars name:",
			@string,
			" carId: ",
			this.carId,
			" carAvaliableNames[carId]: ",
			this.carAvaliableNames[this.carId]
		}));
		this.ShowCarStatistic(this.carAvaliableNames[this.carId]);
	}

	/// <summary>
	/// Switches the game core into home mode and has the car manager place the car before the
	/// screen is shown.
	/// </summary>
	private void HideHud()
	{
		City2017GameCore.StartHome();
		this.carManager.SetPosition();
	}

	/// <summary>
	/// Plays the entrance. The picker panel, arrows, caption and stat bars animate in only when
	/// more than one car is owned; otherwise only the start button scales in, after 0.5 s.
	/// </summary>
	public void Show()
	{
		City2017Stats.SendNewEvent("Screen - CarSelect - Show");
		this.startEngineButton.SetActive(true);
		this.startEngineButton.transform.localScale = Vector3.zero;
		// Shows "$ " and the wallet with thousands separators, e.g. 1234567 becomes "$ 1,234,567".
		this.walletLabel.GetComponent<Text>().text = "$ " + City2017DataStore.GetWallet().ToString("#,###0");
		this.engineImage.SetActive(false);
		// The zero-duration scale restores the engine image to full size, since StartEngine
		// shrinks it to zero.
		ShortcutExtensions.DOScale(this.engineImage.transform, new Vector3(1f, 1f, 1f), 0f);
		if (this.carCount > 1)
		{
			this.backImage.CrossFadeAlpha(1f, 0.5f, false);
			this.selectPanel.active = true;
			float width = this.selectPanel.GetComponent<RectTransform>().sizeDelta.x;
			float height = this.selectPanel.GetComponent<RectTransform>().sizeDelta.y;
			// The panel is squeezed to a square of its own height and later widened back to the
			// saved (width, height). For example, 800x200 starts at 200x200.
			this.selectPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(height, height);
			Color color = this.selectPanel.GetComponent<Image>().color;
			color.a = 0f;
			this.selectPanel.GetComponent<Image>().color = color;
			// Timeline of this branch: the panel fades to alpha 0.784 between 0.5 s and 0.75 s,
			// widens from 0.75 s to 1.75 s, and the arrows and caption then fade in from 1.75 s to
			// 2.25 s.
			TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOFade(this.selectPanel.GetComponent<Image>(), 0.78431374f, 0.25f), 0.5f);
			TweenSettingsExtensions.SetEase<Tweener>(TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOSizeDelta(this.selectPanel.GetComponent<RectTransform>(), new Vector2(width, height), 1f, false), 0.75f), Ease.OutQuint);
			color = this.selectPanelLeftArrow.GetComponent<Image>().color;
			color.a = 0f;
			this.selectPanelLeftArrow.GetComponent<Image>().color = color;
			color = this.selectPanelRightArrow.GetComponent<Image>().color;
			color.a = 0f;
			this.selectPanelRightArrow.GetComponent<Image>().color = color;
			TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOFade(this.selectPanelLeftArrow.GetComponent<Image>(), 1f, 0.5f), 1.75f);
			TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOFade(this.selectPanelRightArrow.GetComponent<Image>(), 1f, 0.5f), 1.75f);
			color = this.selectPanelCaption.GetComponent<Text>().color;
			color.a = 0f;
			this.selectPanelCaption.GetComponent<Text>().color = color;
			TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOFade(this.selectPanelCaption.GetComponent<Text>(), 1f, 0.5f), 1.75f);
			this.prevCarButton.active = true;
			this.nextCarButton.active = true;
			ShortcutExtensions.DOScale(this.engineImage.transform, new Vector3(1f, 1f, 1f), 0f);
			// The bars are reset to hidden with zero duration, activated, then shown in a cascade
			// starting at 1.75 s, 2 s and 2.25 s.
			this.speedBar.GetComponent<City2017HudCarStatBar>().Hide(0f, 0f);
			this.fuelBar.GetComponent<City2017HudCarStatBar>().Hide(0f, 0f);
			this.healtBar.GetComponent<City2017HudCarStatBar>().Hide(0f, 0f);
			this.speedBar.active = true;
			this.fuelBar.active = true;
			this.healtBar.active = true;
			this.speedBar.GetComponent<City2017HudCarStatBar>().Show(0.25f, 1.75f);
			this.fuelBar.GetComponent<City2017HudCarStatBar>().Show(0.25f, 2f);
			this.healtBar.GetComponent<City2017HudCarStatBar>().Show(0.25f, 2.25f);
			// The start button grows from the zero scale set at the top of Show, starting at 2.25
			// s as the last bar begins.
			TweenSettingsExtensions.SetEase<Tweener>(TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions.DOScale(this.startEngineButton.transform, new Vector3(1f, 1f, 1f), 1f), 2.25f), Ease.OutQuint);
		}
		else
		{
			TweenSettingsExtensions.SetEase<Tweener>(TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions.DOScale(this.startEngineButton.transform, new Vector3(1f, 1f, 1f), 1f), 0.5f), Ease.OutQuint);
		}
	}

	private void SetActiveElement()
	{
	}

	/// <summary>
	/// Clears the home flag, releases the car to physics, fades out the picker and bars, saves the
	/// chosen car, plays the engine sounds, sets the car running and hands off to Show3dGui for the
	/// in-game GUI.
	/// </summary>
	public void StartEngine()
	{
		City2017CarManager.IsHome = false;
		// The home spot hid itself at start; from now on it waits for the car to come back.
		this.homeSpot.Show();
		this.prevCarButton.active = false;
		this.nextCarButton.active = false;
		// With isKinematic cleared, physics moves the Rigidbody instead of leaving it held in
		// place.
		this.carRigidbody.isKinematic = false;
		TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOFade(this.selectPanel.GetComponent<Image>(), 0f, 0.5f), 0f);
		TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOFade(this.selectPanelLeftArrow.GetComponent<Image>(), 0f, 0.5f), 0f);
		TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOFade(this.selectPanelRightArrow.GetComponent<Image>(), 0f, 0.5f), 0f);
		TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOFade(this.selectPanelCaption.GetComponent<Text>(), 0f, 0.5f), 0f);
		this.speedBar.GetComponent<City2017HudCarStatBar>().Hide(0.5f, 0f);
		this.fuelBar.GetComponent<City2017HudCarStatBar>().Hide(0.5f, 0f);
		this.healtBar.GetComponent<City2017HudCarStatBar>().Hide(0.5f, 0f);
		// Saved here so the next Start or UpdateAvaliableCars reselects this car.
		PlayerPrefs.SetString("Car_player_name", this.carAvaliableNames[this.carId]);
		City2017Stats.SendNewEvent("StartEngine");
		City2017Stats.SendNewEvent("StartEngine - " + this.carAvaliableNames[this.carId]);
		City2017SoundManager.PlayStartCarEngine(0f);
		City2017SoundManager.PlayCarEngine(1f);
		City2017CarSettings.SetCarStatus(CarStatus.Run);
		this.startEngineButton.SetActive(false);
		this.engineImage.SetActive(true);
		// Moves the wallet label up by 60 units scaled from a 540-pixel height, e.g. 120 on a
		// 1080-pixel screen, starting after 1.5 s.
		TweenSettingsExtensions.SetEase<Tweener>(TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions.DOMove(this.walletLabel.transform, new Vector3(this.walletLabel.transform.position.x, this.walletLabel.transform.position.y + 60f * Screen.currentResolution.height / 540f, 0f), 0.5f, false), 1.5f), Ease.OutQuint);
		TweenSettingsExtensions.SetEase<Tweener>(TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions.DOScale(this.engineImage.transform, new Vector3(0f, 0f, 1f), 1f), 1.5f), Ease.OutQuint);
		// Shakes the main camera for 3 s with strength 0.035, vibrato 10 and zero randomness.
		ShortcutExtensions.DOShakePosition(Camera.main.gameObject.transform, 3f, 0.035f, 10, 0f, false);
		City2017Stats.SendNewEvent("Screen - CarSelect - StartEngine");
		City2017CarSettings.OnEngine();
		City2017AdManager.StartAgressive();
		base.StartCoroutine(this.Show3dGui());
	}

	/// <summary>
	/// Waits 3 s, the length of the camera shake, then shows the 3D GUI and the HUD with the stored
	/// steering type. One second later it starts the game and deactivates this object; deactivation
	/// stops the object's coroutines, so that call comes last.
	/// </summary>
	private IEnumerator Show3dGui()
	{
		yield return new WaitForSeconds(3f);
		this.gui3D.gameObject.SetActive(true);
		this.gui3D.ShowGUI();
		this.HUD.gameObject.SetActive(true);
		this.HUD.Show(City2017UserSettings.GetSterringType());
		yield return new WaitForSeconds(1f);
		this.gameCore.StartGame();
		base.gameObject.SetActive(false);
	}

	public void LoadNextCar()
	{
		City2017SoundManager.PlayButtonSound1();
		// Wraps forward: with carCount 3, carId 2 becomes 3 and then 0.
		this.carId++;
		if (this.carId == this.carCount)
		{
			this.carId = 0;
		}
		this.carManager.LoadHomeCar(this.carAvaliableNames[this.carId]);
		this.ShowCarStatistic(this.carAvaliableNames[this.carId]);
	}

	public void LoadPrevCar()
	{
		City2017SoundManager.PlayButtonSound1();
		// Wraps backward: carId 0 becomes -1 and then carCount - 1, e.g. 2 when three cars are
		// owned.
		this.carId--;
		if (this.carId == -1)
		{
			this.carId = this.carCount - 1;
		}
		this.carManager.LoadHomeCar(this.carAvaliableNames[this.carId]);
		this.ShowCarStatistic(this.carAvaliableNames[this.carId]);
	}

	/// <summary>
	/// Fills each bar with the stored value divided by 5, so a stored 5 fills a bar and a 3 fills
	/// 0.6 of it; each bar tweens over 0.5 s.
	/// </summary>
	private void ShowCarStatistic(string carName)
	{
		Debug.Log("ShowCarStatistic: " + carName);
		float speed = 2f;
		float fuel = 2f;
		float condition = 3f;
		// NYC_Taxi uses the fixed values 2, 2 and 3. For other cars a missing key reads as 0 and
		// shows an empty bar.
		if (carName != "NYC_Taxi")
		{
			speed = PlayerPrefs.GetFloat("Car_" + carName + "_speed");
			fuel = PlayerPrefs.GetFloat("Car_" + carName + "_fuel");
			condition = PlayerPrefs.GetFloat("Car_" + carName + "_condition");
		}
		this.speedBar.GetComponent<City2017HudCarStatBar>().SetProgress(speed / 5f, 0.5f, 0f);
		this.fuelBar.GetComponent<City2017HudCarStatBar>().SetProgress(fuel / 5f, 0.5f, 0f);
		this.healtBar.GetComponent<City2017HudCarStatBar>().SetProgress(condition / 5f, 0.5f, 0f);
	}
}
