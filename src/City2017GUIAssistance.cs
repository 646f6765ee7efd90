/*
 * Runs a popup shown when the car is out of fuel, broken or in water, offering a paid fix or a fix
 * paid for by watching an ad. Show first calls Reset to collapse the panels and offset the wallet
 * label and bottom banner, then tweens everything back with staggered delays. If any ad can play,
 * it also slides in the bonus panel after one second. ClickPay applies the fix at once. ExtraClick
 * starts an ad: a rewarded ad applies the fix only in its completion callback, while a normal ad
 * applies it right after the show call. Each action sends an analytics event, and the screen
 * closes by deactivating its GameObject.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class City2017GUIAssistance : MonoBehaviour
{
	[SerializeField]
	private GameObject leftPanel;
	[SerializeField]
	private GameObject centerPanel;
	[SerializeField]
	private GameObject rightPanel;
	[SerializeField]
	private GameObject bottomBanner;
	[SerializeField]
	private GameObject icon;
	[SerializeField]
	private GameObject iconBack;
	[SerializeField]
	private GameObject payButton;
	[SerializeField]
	private GameObject payButtonLine;
	[SerializeField]
	private GameObject playAdButton;
	[SerializeField]
	private GameObject playAdButtonLine;
	[SerializeField]
	private GameObject walletLabel;
	[SerializeField]
	private Image backImage;
	[SerializeField]
	private Text priceText;
	[SerializeField]
	private Text captionText;

	private float price;
	/// <summary>
	/// Resting Y of the center panel, read in Reset before any tween moves it; both the center and
	/// right panels slide down to this height.
	/// </summary>
	private float yPosition;

	/// <summary>
	/// The screen starts hidden, and the bottom banner object is deactivated as well.
	/// </summary>
	void Start()
	{
		gameObject.SetActive(false);
		bottomBanner.active = false;
	}

	void Update()
	{
					
	}

	/// <summary>
	/// Puts every animated element into its start pose so Show can tween from it. Pop-in elements
	/// get zero scale, the button lines get zero height only, and the wallet label and banner are
	/// offset by amounts that Show later reverses exactly.
	/// </summary>
	void Reset()
	{
		yPosition = centerPanel.transform.position.y;

		// A zero duration makes the background fully transparent at once, so the 0.5 s fade in
		// Show starts from invisible.
		backImage.CrossFadeAlpha(0.0f, 0.0f, false);

		leftPanel.transform.localScale = new Vector3(0, 0, 1);
		payButton.transform.localScale = new Vector3(0, 0, 1);
		playAdButton.transform.localScale = new Vector3(0, 0, 1);
		payButtonLine.transform.localScale = new Vector3(1.0f, 0, 1);
		playAdButtonLine.transform.localScale = new Vector3(1.0f, 0, 1);

		// The offset scales with screen height against a 540 reference: at 1080 pixels the label
		// moves 60 * 1080 / 540 = 120 units up, and Show moves it back down by the same amount.
		walletLabel.transform.position = new Vector3(walletLabel.transform.position.x, walletLabel.transform.position.y + 60 * Screen.currentResolution.height / 540.0f, 0);

		// The "#,###0" format groups thousands, so a wallet of 12345 shows as "$ 12,345".
		walletLabel.GetComponent<Text>().text = "$ " + City2017DataStore.GetWallet().ToString("#,###0");

		// Pushes the banner down by 135 * height / 540 units, which is 270 at a height of 1080;
		// Show raises it by the same amount over one second.
		bottomBanner.transform.position = new Vector3(bottomBanner.transform.position.x, bottomBanner.transform.position.y - 135 * Screen.currentResolution.height / 540.0f, 0);
	}

	/// <summary>
	/// Shows the cost and starts the entrance animation; the caption follows the car's current
	/// status.
	/// </summary>
	public void Show(float price)
	{
		Reset();

		bottomBanner.GetComponent<Image>().sprite = City2017SelfAds.GetBottomBannerSprite();

		// The N0 format rounds away fractions and groups thousands, so a price of 1500 prints as
		// "-$1,500" under a culture that uses commas.
		priceText.text = "-$" + string.Format("{0:N0}", price);

		//set caption
		if (City2017CarSettings.GetCarStatus() == CarStatus.NoFuel)
		{
			captionText.text = "Refuel your car";

			City2017Stats.SendNewEvent("Screen - Assistance - Show - NoFuel");
		}

		if (City2017CarSettings.GetCarStatus() == CarStatus.Broken)
		{
			captionText.text = "Repair your car";

			City2017Stats.SendNewEvent("Screen - Assistance - Show - Broken");
		}

		if (City2017CarSettings.GetCarStatus() == CarStatus.Water)
		{
			captionText.text = "Repair your car";

			City2017Stats.SendNewEvent("Screen - Assistance - Show - Water");
		}

		// Entrance timing in seconds: the background fades in over 0 to 0.5. The left panel,
		// center panel and wallet label start at 0.5. The pay line starts at 1.0 and the pay
		// button at 1.2. The ad line starts at 1.5 and the ad button at 1.7. The banner rises over
		// the first second.
		backImage.CrossFadeAlpha(1.0f, 0.5f, false);
		leftPanel.transform.DOScale(new Vector3(0.25f, 0.25f, 1), 0.5f).SetDelay(0.5f).SetEase(Ease.OutBack);
		// The center panel travels from 20 units above the screen top down to yPosition, the
		// height recorded in Reset.
		centerPanel.GetComponent<GUIMove>().SetData(new Vector2(centerPanel.transform.position.x, Screen.currentResolution.height + 20), new Vector2(centerPanel.transform.position.x, yPosition), 0.5f, 0.5f, true);
		// Parks the right panel above the screen so it stays out of view until ShowBonus brings it
		// down.
		rightPanel.transform.position = new Vector3(rightPanel.transform.position.x, Screen.currentResolution.height + 20, 0);

		walletLabel.transform.DOMove(new Vector3(walletLabel.transform.position.x, walletLabel.transform.position.y - 60 * Screen.currentResolution.height / 540.0f, 0), 0.5f).SetDelay(0.5f).SetEase(Ease.OutQuint);

		payButtonLine.transform.DOScale(new Vector3(1.0f, 1, 1), 0.5f).SetDelay(1.0f).SetEase(Ease.OutBack);
		playAdButtonLine.transform.DOScale(new Vector3(1.0f, 1, 1), 0.5f).SetDelay(1.5f).SetEase(Ease.OutBack);

		payButton.transform.DOScale(new Vector3(5, 5, 1), 0.5f).SetDelay(1.2f).SetEase(Ease.OutBack);
		playAdButton.transform.DOScale(new Vector3(5, 5, 1), 0.5f).SetDelay(1.7f).SetEase(Ease.OutBack);

		//баннер
		bottomBanner.transform.DOMove(new Vector3(bottomBanner.transform.position.x, bottomBanner.transform.position.y + 135 * Screen.currentResolution.height / 540.0f, 0), 1.0f).SetEase(Ease.OutQuint);

		// The bonus panel appears only when at least one kind of ad can play; otherwise it stays
		// parked above the screen.
		if (City2017ADS.AdsRewardedIsAvailable() || City2017ADS.AdsIsAvailable())
		{
			ShowBonus();
		}
	}

	/// <summary>
	/// Waits for the given time, then slides the right panel from above the screen down to
	/// yPosition.
	/// </summary>
	IEnumerator StartShowBonusAnimation(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		rightPanel.GetComponent<GUIMove>().SetData(new Vector2(rightPanel.transform.position.x, Screen.currentResolution.height + 20), new Vector2(rightPanel.transform.position.x, yPosition), 0.5f, 0, true);
	}

	void ShowBonus()
	{
		// Starting the coroutine by name passes the single float argument, a one-second wait.
		StartCoroutine("StartShowBonusAnimation", 1.0f);

		City2017Stats.SendNewEvent("Screen - Assistance - ShowBonus");
	}

	/// <summary>
	/// Sends the right panel back above the screen from wherever it is now.
	/// </summary>
	void HideBonus()
	{
		rightPanel.GetComponent<GUIMove>().SetData(new Vector2(rightPanel.transform.position.x, rightPanel.transform.position.y), new Vector2(rightPanel.transform.position.x, Screen.currentResolution.height + 20), 0.5f, 0, true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Each status check reads the status again after the previous fix, so a fix that changes the
	/// status affects the checks after it. The Water case needs a repair, a respawn at the start
	/// position and a water unlock.
	/// </summary>
	public void ClickPay()
	{
		Debug.Log("ClickPay");

		City2017AdManager.TickCounter("Assistance");

		City2017Stats.SendNewEvent("Screen - Assistance - Pay");

		if (City2017CarSettings.GetCarStatus() == CarStatus.NoFuel)
		{
			City2017GameCore.RefuelCar(false);

			City2017Stats.SendNewEvent("Screen - Assistance - Pay - NoFuel");
		}

		if (City2017CarSettings.GetCarStatus() == CarStatus.Broken)
		{
			City2017GameCore.RepairCar(false);

			City2017Stats.SendNewEvent("Screen - Assistance - Pay - Broken");
		}

		if (City2017CarSettings.GetCarStatus() == CarStatus.Water)
		{
			City2017GameCore.RepairCar(false);
			City2017CarRespawn.RespawnOnStartPosition();
			City2017Water.Unlock();

			City2017Stats.SendNewEvent("Screen - Assistance - Pay - Water");
		}

		Hide();
	}

	/// <summary>
	/// If no ad is available by the time this runs, the bonus panel still hides but nothing else
	/// happens, and the screen stays open.
	/// </summary>
	public void ExtraClick()
	{
		Debug.Log("ExtraClick");

		City2017Stats.SendNewEvent("Screen - Assistance - AdButton - Press");

		HideBonus();
		ShowBonusAds();
	}

	/// <summary>
	/// Prefers a rewarded ad over a normal full-screen ad.
	/// </summary>
	public void ShowBonusAds()
	{
		Debug.Log("ShowBonusAds");

		//reward
		if (City2017ADS.AdsRewardedIsAvailable())
		{
			// The handlers are subscribed just before the ad is shown and removed in both the
			// complete and incomplete callbacks, so each showing registers them once.
			City2017ADS.RewardedAdsStartShow += new City2017ADS.adsDelegate(RewardedAdsStartShow);
			City2017ADS.RewardedAdComplete += new City2017ADS.adsDelegate(RewardedAdComplete);
			City2017ADS.RewardedAdInComplete += new City2017ADS.adsDelegate(RewardedAdInComplete);

			City2017ADS.ShowFullScreenRewardedAd("Assistance");
		}
		//full
		else if(City2017ADS.AdsIsAvailable())
		{
			City2017Stats.SendNewEvent("Screen - Assistance - NormalAd - Start");

			// For a normal full-screen ad, the fix is applied right after the show call without
			// waiting for the ad to finish, and then the screen closes.
			City2017ADS.ShowFullScreenAd("Assistance");
			
			if (City2017CarSettings.GetCarStatus() == CarStatus.NoFuel)
			{
				City2017GameCore.RefuelCar(true);

				City2017Stats.SendNewEvent("Screen - Assistance - NormalAd - Start - NoFuel");
			}

			if (City2017CarSettings.GetCarStatus() == CarStatus.Broken)
			{
				City2017GameCore.RepairCar(true);

				City2017Stats.SendNewEvent("Screen - Assistance - NormalAd - Start - Broken");
			}

			if (City2017CarSettings.GetCarStatus() == CarStatus.Water)
			{
				City2017GameCore.RepairCar(true);
				City2017CarRespawn.RespawnOnStartPosition();
				City2017Water.Unlock();

				City2017Stats.SendNewEvent("Screen - Assistance - NormalAd - Start - Water");
			}

			Hide();
		}
	}

	void RewardedAdsStartShow()
	{
		Debug.Log("RewardedAdsStartShow");

		City2017Stats.SendNewEvent("Screen - Assistance - RewardedAd - Start");
	}

	/// <summary>
	/// Applies the same fixes as ClickPay but passes true to each, then unsubscribes all three
	/// handlers and closes the screen.
	/// </summary>
	void RewardedAdComplete()
	{
		Debug.Log("RewardedAdComplete");

		City2017Stats.SendNewEvent("Screen - Assistance - RewardedAd - Complete");

		if (City2017CarSettings.GetCarStatus() == CarStatus.NoFuel)
		{
			City2017GameCore.RefuelCar(true);
		}

		if (City2017CarSettings.GetCarStatus() == CarStatus.Broken)
		{
			City2017GameCore.RepairCar(true);
		}

		if (City2017CarSettings.GetCarStatus() == CarStatus.Water)
		{
			City2017GameCore.RepairCar(true);
			City2017CarRespawn.RespawnOnStartPosition();
			City2017Water.Unlock();
		}

		City2017ADS.RewardedAdsStartShow -= new City2017ADS.adsDelegate(RewardedAdsStartShow);
		City2017ADS.RewardedAdComplete -= new City2017ADS.adsDelegate(RewardedAdComplete);
		City2017ADS.RewardedAdInComplete -= new City2017ADS.adsDelegate(RewardedAdInComplete);

		Hide();
	}

	/// <summary>
	/// A rewarded ad that does not complete gives no fix and leaves the screen open; only the
	/// handlers are removed.
	/// </summary>
	void RewardedAdInComplete()
	{
		Debug.Log("RewardedAdInComplete");

		City2017Stats.SendNewEvent("Screen - Assistance - RewardedAd - InComplete");

		City2017ADS.RewardedAdsStartShow -= new City2017ADS.adsDelegate(RewardedAdsStartShow);
		City2017ADS.RewardedAdComplete -= new City2017ADS.adsDelegate(RewardedAdComplete);
		City2017ADS.RewardedAdInComplete -= new City2017ADS.adsDelegate(RewardedAdInComplete);
	}

	/// <summary>
	/// Opens the URL of the game advertised on the bottom banner, after logging the banner's code
	/// name.
	/// </summary>
	public void GoToGooglePlay()
	{
		Debug.Log("GoToGooglePlay " + City2017SelfAds.GetBottomBannerGameURL());

		City2017Stats.SendNewEvent("Screen - Assistance - Banner - Press: " + City2017SelfAds.GetBottomBannerCodeName());

		Application.OpenURL(City2017SelfAds.GetBottomBannerGameURL());
	}
}
