/*
 * Shows the pause screen with the wallet total and a self-promotion banner whose sprite and link
 * come from City2017SelfAds; pressing the banner opens that link. The rewarded-ad handlers restore
 * a car that has run out of fuel, is broken or is in water, then close the screen.
 */
#pragma warning disable 0219, 0414
using UnityEngine;
using DG.Tweening;

public class City2017GUIPause : MonoBehaviour
{
  [SerializeField]
  private GameObject bottomBanner;
  [SerializeField]
  private GameObject walletLabel;
  [SerializeField]
  private UnityEngine.UI.Image backImage;
  private float price;
  private float yPosition;

  void Start ()
  {
    gameObject.SetActive(false);
    // The banner starts inactive, and nothing shown here turns it back on.
    bottomBanner.active = false;
  }

  void Update ()
  {

  }

  void Reset ()
  {
    // Reset shifts the label up by 60 and the banner down by 135, in a 540-tall layout scaled to
    // screen height. At a height of 1080 that is 120 and 270. Show applies the opposite shifts
    // right after, so both end where they started, with z set to 0.
    walletLabel.transform.position = new Vector3(walletLabel.transform.position.x, walletLabel.transform.position.y + 60f * UnityEngine.Screen.currentResolution.height/540f, 0f);
    walletLabel.GetComponent<UnityEngine.UI.Text>().text = "$ " + City2017DataStore.GetWallet().ToString("#,###0");
    bottomBanner.transform.position = new Vector3(bottomBanner.transform.position.x, bottomBanner.transform.position.y - 135f * UnityEngine.Screen.currentResolution.height/540f, 0f);
  }

  public void Show()
  {
    gameObject.SetActive(true);
    Reset();
    City2017Stats.SendNewEvent("Screen - Pause - Show");

    // A fresh banner sprite is fetched every time the screen opens.
    bottomBanner.GetComponent<UnityEngine.UI.Image>().sprite = City2017SelfAds.GetBottomBannerSprite();

    walletLabel.transform.position = new Vector3(walletLabel.transform.position.x, walletLabel.transform.position.y - 60f * UnityEngine.Screen.currentResolution.height/540f, 0f);
    bottomBanner.transform.position = new Vector3(bottomBanner.transform.position.x, bottomBanner.transform.position.y + 135f * UnityEngine.Screen.currentResolution.height/540f, 0f);
  }

  public void Hide()
  {
    City2017Stats.SendNewEvent("Screen - Pause - Hide");
    gameObject.SetActive(false);
  }

  void RewardedAdsStartShow()
  {
    Debug.Log("RewardedAdsStartShow");
  }

  void RewardedAdComplete()
  {
    Debug.Log("RewardedAdComplete");
    // The status is read again before each check, so every repair reacts to the state left by the
    // one before it.
    if(City2017CarSettings.GetCarStatus() == CarStatus.NoFuel)
    {
      City2017GameCore.RefuelCar(true);
    }
    if(City2017CarSettings.GetCarStatus() == CarStatus.Broken)
    {
      City2017GameCore.RepairCar(true);
    }
    // A car in water is repaired, moved back to its start position, and the water lock is
    // released.
    if(City2017CarSettings.GetCarStatus() == CarStatus.Water)
    {
      City2017GameCore.RepairCar(true);
      City2017CarRespawn.RespawnOnStartPosition();
      City2017Water.Unlock();
    }
    Hide();
  }

  void RewardedAdInComplete()
  {
    Debug.Log("RewardedAdInComplete");
    if(!City2017ADS.AdsRewardedIsAvailable())
    {
      City2017ADS.AdsIsAvailable();
    }
  }

  public void GoToGooglePlay()
  {
    // The same URL is logged and opened, and the event records the banner's code name.
    Debug.Log("GoToGooglePlay " + City2017SelfAds.GetBottomBannerGameURL());
    City2017Stats.SendNewEvent("Screen - Pause - Banner - Press: " + City2017SelfAds.GetBottomBannerCodeName());
    Application.OpenURL(City2017SelfAds.GetBottomBannerGameURL());
  }
}
