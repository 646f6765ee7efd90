/*
 * Runs the start screen. Show sets the bottom banner sprite and the wallet text, then starts timed
 * coroutines that fade the backdrop, pop in the bonus button (only when an ad can be shown) and
 * scale up the play button. Pressing play blocks further presses and shrinks the play button and
 * bonus. When the play-button tween finishes, it opens the steering select screen, detaches the ad
 * handlers and destroys this object. The bonus button either plays a rewarded ad, crediting 500
 * through handlers on the ad events, or credits 500 at once and plays a plain full-screen ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class City2017GUIStart : MonoBehaviour {

	[SerializeField]
	private Image backImage;
	[SerializeField]
	private GameObject playButton;
	[SerializeField]
	private GameObject walletLabel;
	[SerializeField]
	private GameObject bottomBanner;
	[SerializeField]
	private Image bonusBackImage;
	[SerializeField]
	private Image bonusButtonImage;
	[SerializeField]
	private Image bonusExtraImage;
	[SerializeField]
	private Image bonusExtraBackImage;
	[SerializeField]
	private GameObject bonus;
	[SerializeField]
	private City2017GameCore gameCore;
	[SerializeField]
	private City2017GUISteeringSelect steeringSelect;

	/// <summary>
	/// Cleared by Hide and never set back here. A second press would otherwise start another hide
	/// tween, and with it a second GoToNextScreen call and a second Destroy.
	/// </summary>
	[SerializeField]
	private bool buttonIsActive = true;

	void Start () {
		// The screen starts hidden. Reset leaves the bonus hidden, the backdrop opaque and the
		// play button at zero scale, which are the states the Show coroutines animate from.
		gameObject.SetActive(false);
		
		bottomBanner.active = false;
		
		Reset();
		
	}
	
	public void Show() {
		
		City2017Stats.SendNewEvent("Screen - Start - Show");
		
		bottomBanner.GetComponent<Image>().sprite = City2017SelfAds.GetBottomBannerSprite();
		
		// The "#,###0" format groups thousands and keeps at least one digit, so 1234567 shows as
		// "$ 1,234,567" and 0 as "$ 0".
		walletLabel.GetComponent<Text>().text = "$ " + City2017DataStore.GetWallet().ToString("#,###0");
		
		// The coroutines are started by name and get their single argument as waitTime, so
		// renaming one of the methods breaks these calls without a compile error.
		StartCoroutine("ShowWalletBanner", 0f);
		StartCoroutine("ShowBottomBanner", 0f);
		StartCoroutine("FadeBackground", 1f);
		
		
		// With an ad available, the bonus appears at 2 s and its tweens finish by about 3.8 s,
		// before the play button appears at 5.5 s. Without one, the play button comes in at 1.5 s.
		if(City2017ADS.AdsRewardedIsAvailable() || City2017ADS.AdsIsAvailable()) {
			
			City2017Stats.SendNewEvent("Screen - Start - Ad - Available");
			
			StartCoroutine("ShowBonus", 2f);
			StartCoroutine("ShowPlayButton", 5.5f);
			
		} else {
			
			City2017Stats.SendNewEvent("Screen - Start - Ad - NotAvailable");
		
			StartCoroutine("ShowPlayButton", 1.5f);
			
		}
		
	}
	
	private void Reset() {
		
		bonus.SetActive(false);
		
		// A duration of 0 makes the backdrop fully opaque at once.
		backImage.CrossFadeAlpha(1f, 0f, false);
		playButton.transform.localScale = Vector3.zero;
		
	}
	
	/// <summary>
	/// The do/while(false) body runs exactly once: wait, then act. Here the fade to 0.7 alpha
	/// starts 1 s after the wait, so it runs from about 2 s to 3 s after Show.
	/// </summary>
	private IEnumerator FadeBackground(float waitTime) {
		
		do {
			
			yield return new WaitForSeconds(waitTime);
			
			backImage.DOFade(0.7f, 1f).SetDelay(1f);
			
		} while(false);
		
	}
	
	private IEnumerator ShowBottomBanner(float waitTime) {
		
		do {
			
			yield return new WaitForSeconds(waitTime);
			
		} while(false);
		
	}
	
	private IEnumerator ShowWalletBanner(float waitTime) {
		
		do {
			
			yield return new WaitForSeconds(waitTime);
			
		} while(false);
		
	}
	
	private IEnumerator ShowPlayButton(float waitTime) {
		
		do {
			
			yield return new WaitForSeconds(waitTime);
			
			playButton.transform.DOScale(new Vector3(1f, 1f, 1f), 1f).SetEase(Ease.OutQuint);
			
		} while(false);
	
	}
	
	private IEnumerator ShowBonus(float waitTime) {
		
		do {
			
			yield return new WaitForSeconds(waitTime);
			
			City2017Stats.SendNewEvent("Screen - Start - Show - BonusButton");
			
			// Scale
			bonus.transform.localScale = Vector3.zero;
			bonus.transform.DOScale(new Vector3(1f, 1f, 1f), 0.8f).SetEase(Ease.OutQuint);
			
			// Button
			bonusButtonImage.rectTransform.localPosition = new Vector3(-40f, -40f, 0f);
			// Starting 0.5 s after the pop-in, the button slides right from x -40 to 22.5.
			// Meanwhile the back image slides left from -50 to -112.5 and widens from 400 to 900.
			bonusButtonImage.transform.DOLocalMove(new Vector3(22.5f, -40, 0f), 1f, false).SetDelay(0.5f).SetEase(Ease.OutQuint);
			
			// Back
			bonusBackImage.rectTransform.localPosition = new Vector3(-50f, -50f, 0f);
			bonusBackImage.rectTransform.sizeDelta = new Vector2(400f, 400f);
			bonusBackImage.transform.DOLocalMove(new Vector3(-112.5f, -50f, 0f), 1f, false).SetDelay(0.5f).SetEase(Ease.OutQuint);
			bonusBackImage.rectTransform.DOSizeDelta(new Vector2(900f, 400f), 1f, false).SetDelay(0.5f).SetEase(Ease.OutQuint);
			
			
			bonusExtraBackImage.rectTransform.sizeDelta = new Vector2(0f, 0f);
			bonusExtraBackImage.rectTransform.DOSizeDelta(new Vector2(110f, 110f), 0.8f, false).SetDelay(1f).SetEase(Ease.OutQuint);
			
			bonusExtraImage.rectTransform.sizeDelta = new Vector2(0f, 0f);
			bonusExtraImage.rectTransform.DOSizeDelta(new Vector2(110f, 110f), 0.8f, false).SetDelay(1f).SetEase(Ease.OutQuint);
			
			// Activated after the start values are set, so the first visible frame already has
			// zero scale and size.
			bonus.SetActive(true);
			
		} while(false);
		
	}
	
	public void StartGame() {
		
		if(!buttonIsActive) {
			return;
		}
		
		City2017Stats.SendNewEvent("Screen - Start - StartButton - Press");
		
		City2017SoundManager.PlayButtonSound1();
		
		Hide();
		
	}
	
	private void Hide() {
		
		buttonIsActive = false;
		
		StartHideAnimation();
		
	}
	
	private void StartHideAnimation() {
		
		HidePlayButton();
		
		HideBonus();
		
	}
	
	private void HidePlayButton() {
		
		// The screen switch waits for this 0.5 s shrink. The bonus shrink runs alongside it with
		// no callback.
		playButton.transform.DOScale(new Vector3(0f, 0f, 1f), 0.5f).SetEase(Ease.Linear).OnComplete(GoToNextScreen);
		
	}
	
	private void HideBonus() {
		
		bonus.transform.DOScale(new Vector3(0f, 0f, 1f), 0.5f).SetEase(Ease.Linear);
		
	}
	
	private void HideBottomBanner() {
		
		// Moves the banner down by 135 scaled by the screen height over 540. For example, a height
		// of 1080 moves it 270 units.
		bottomBanner.transform.DOMove(new Vector3(bottomBanner.transform.position.x, bottomBanner.transform.position.y - 135f * ((float)Screen.currentResolution.height / 540f), 0f), 0.5f).SetEase(Ease.OutQuint);
		
	}
	
	public void GoToNextScreen() {
		
		steeringSelect.gameObject.SetActive(true);
		steeringSelect.Show();
		
		
		// Subscriptions are removed by matching method and target, and removing an absent one does
		// nothing. Detaching before Destroy stops later ad events from calling handlers that touch
		// this screen's objects.
		City2017ADS.RewardedAdsStartShow -= new City2017ADS.adsDelegate(RewardedAdsStartShow);
		City2017ADS.RewardedAdComplete -= new City2017ADS.adsDelegate(RewardedAdComplete);
		City2017ADS.RewardedAdInComplete -= new City2017ADS.adsDelegate(RewardedAdInComplete);
		
		
		Destroy(this.gameObject);
		
	}
	
	public void ShowBonusAds() {
		
		Debug.Log("ShowBonusAds");
		
		City2017Stats.SendNewEvent("Screen - Start - BonusButton - Press");
		
		
		if(City2017ADS.AdsRewardedIsAvailable()) {
			
			// Handlers are attached only for the rewarded path, once however often it is pressed;
			// the complete and incomplete handlers detach all three.
			City2017ADS.RewardedAdsStartShow -= new City2017ADS.adsDelegate(RewardedAdsStartShow);
			City2017ADS.RewardedAdComplete -= new City2017ADS.adsDelegate(RewardedAdComplete);
			City2017ADS.RewardedAdInComplete -= new City2017ADS.adsDelegate(RewardedAdInComplete);
			City2017ADS.RewardedAdsStartShow += new City2017ADS.adsDelegate(RewardedAdsStartShow);
			City2017ADS.RewardedAdComplete += new City2017ADS.adsDelegate(RewardedAdComplete);
			City2017ADS.RewardedAdInComplete += new City2017ADS.adsDelegate(RewardedAdInComplete);
			
			City2017ADS.ShowFullScreenRewardedAd("Screen - Start - Bonus");
			
		} else if(City2017ADS.AdsIsAvailable()) {
			
			// On this path the credit comes before the ad and does not depend on it finishing.
			City2017Stats.SendNewEvent("Screen - Start - NormalAd - Start");
			
			// Add bonus
			City2017DataStore.AddMoney(500);
			walletLabel.GetComponent<Text>().text = "$ " + City2017DataStore.GetWallet().ToString("#,###0");
			
			// Hide
			HideBonus();
			
			
			City2017ADS.ShowFullScreenAd("Screen - Start - Bonus");
			
		}
		
	}
	
	private void RewardedAdsStartShow() {
		
		Debug.Log("RewardedAdsStartShow");
		City2017Stats.SendNewEvent("Screen - Start - RewardedAd - Start");
		
	}
	
	private void RewardedAdComplete() {
		
		Debug.Log("RewardedAdComplete");
		City2017Stats.SendNewEvent("Screen - Start - RewardedAd - Complete");
		
		// Add bonus
		City2017DataStore.AddMoney(500);
		
		// Unity's object truth test skips the label update when the Text component is missing.
		if(walletLabel.GetComponent<Text>()) {
			walletLabel.GetComponent<Text>().text = "$ " + City2017DataStore.GetWallet().ToString("#,###0");
		}
		
		
		// Remove listeners
		City2017ADS.RewardedAdsStartShow -= new City2017ADS.adsDelegate(RewardedAdsStartShow);
		City2017ADS.RewardedAdComplete -= new City2017ADS.adsDelegate(RewardedAdComplete);
		City2017ADS.RewardedAdInComplete -= new City2017ADS.adsDelegate(RewardedAdInComplete);
		
		
		// Hide button
		HideBonus();
		
	}
	
	/// <summary>
	/// No money is credited here; only the bonus button is hidden.
	/// </summary>
	private void RewardedAdInComplete() {
		
		Debug.Log("RewardedAdInComplete");
		City2017Stats.SendNewEvent("Screen - Start - RewardedAd - InComplete");
		
		
		// Remove listeners
		City2017ADS.RewardedAdsStartShow -= new City2017ADS.adsDelegate(RewardedAdsStartShow);
		City2017ADS.RewardedAdComplete -= new City2017ADS.adsDelegate(RewardedAdComplete);
		City2017ADS.RewardedAdInComplete -= new City2017ADS.adsDelegate(RewardedAdInComplete);
		
		
		// Hide button
		HideBonus();
		
	}

	public void GoToGooglePlay() {
		
		// Opens the same banner's game link that Show used for the sprite, tagging the event with
		// its code name.
		Debug.Log("GoToGooglePlay " + City2017SelfAds.GetBottomBannerGameURL());
		City2017Stats.SendNewEvent("Screen - Start - Banner - Press: " + City2017SelfAds.GetBottomBannerCodeName());
		
		Application.OpenURL(City2017SelfAds.GetBottomBannerGameURL());
		
	}
	
}
