/*
 * Runs the refuelling screen. Show resets the visuals, reads the car's current and maximum fuel,
 * and opens a pump panel. While StartFuel has pumping switched on, FixedUpdate adds fuel, prices
 * it and writes the new level to the car settings; StopFuel switches it off. PayClick swaps the
 * panel for an animated summary of the bill. From there ClickPay charges the wallet, or ExtraClick
 * plays an ad and then finishes without charging. The fields fuelFuled, maxFuel, startFuel and
 * bill carry the pumping state from InitFuel through FixedUpdate to the summary, where bill
 * becomes price.
 */
#pragma warning disable 0219, 0414
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class City2017GUIFuel : MonoBehaviour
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
  private GameObject panel;
  [SerializeField]
  private UnityEngine.UI.Image backImage;
  [SerializeField]
  private UnityEngine.UI.Text priceText;
  /// <summary>
  /// Amount charged by ClickPay. It is copied from bill when the summary opens, so pumping after
  /// that point does not change the charge.
  /// </summary>
  private float price;
  /// <summary>
  /// Resting screen y of the centre panel, captured in Reset. The centre and right panels slide
  /// down to this y.
  /// </summary>
  private float yPosition;
  [SerializeField]
  private GameObject panelPayButton;
  [SerializeField]
  private GameObject panelExitButton;
  [SerializeField]
  private City2017HUDDigitDisplay moneyDisplay;
  [SerializeField]
  private City2017HUDDigitDisplay fuelDisplay;
  [SerializeField]
  private City2017HUDDigitDisplay fuelPriceDisplay;
  /// <summary>
  /// Recorded in Show so that ExitClick and Hide can undo the camera switch made on opening.
  /// </summary>
  private bool cameraInside;
  /// <summary>
  /// True between StartFuel and StopFuel. FixedUpdate only adds fuel while this is set.
  /// </summary>
  private bool fuelIsActive;
  /// <summary>
  /// Latches once the remaining capacity is filled and blocks StartFuel until InitFuel clears it on
  /// the next Show.
  /// </summary>
  private bool fuelIsMax;
  [SerializeField]
  private float fuelFuled;
  [SerializeField]
  private float maxFuel;
  [SerializeField]
  private float startFuel;
  [SerializeField]
  private float bill;

  void Start ()
  {
    // The screen stays hidden until it is opened.
    gameObject.SetActive(false);
  }

  void Update ()
  {

  }

  void Reset ()
  {
    // Must be read before ShowSummary moves the panel, because the slide-in targets this value.
    yPosition = centerPanel.transform.position.y;
    walletLabel.GetComponent<UnityEngine.UI.Text>().text = "$ " + City2017DataStore.GetWallet().ToString("#,###0");
    // Alpha goes to 0 instantly so ShowSummary can fade the backdrop in over 0.5 s.
    backImage.CrossFadeAlpha( 0f, 0f, false );
    // Zero scale lets the DOScale tweens in ShowSummary pop these in. The two lines keep x at 1
    // and only grow vertically.
    leftPanel.transform.localScale = new Vector3(0f, 0f, 1f);
    payButton.transform.localScale = new Vector3(0f, 0f, 1f);
    playAdButton.transform.localScale = new Vector3(0f, 0f, 1f);
    payButtonLine.transform.localScale = new Vector3(1f, 0f, 1f);
    playAdButtonLine.transform.localScale = new Vector3(1f, 0f, 1f);
    bottomBanner.SetActive(false);
    walletLabel.SetActive(false);
    leftPanel.SetActive(false);
    centerPanel.SetActive(false);
    rightPanel.SetActive(false);
  }

  public void Show()
  {
    City2017Stats.SendNewEvent("Screen - Fuel - Show");
    City2017Stats.SendNewCustomEvent("Screen - Fuel - Show", "Fuel", City2017CarSettings.GetFuel());
    City2017Stats.SendNewCustomEvent("Screen - Fuel - Show - Wallet", "Wallet", City2017DataStore.GetWallet());

    // When the view is inside the car, the camera is switched on opening, and the close paths
    // switch it again.
    cameraInside = City2017CameraMenager.CameraInside();
    if(cameraInside)
    {
      City2017CameraMenager.SetNextCamera();
    }

    InitFuel();
    Reset();

    ShowPanel();
  }

  public void ShowPanel()
  {
    // Only the exit button shows at first. StartFuel swaps in the pay button once pumping begins,
    // so exit is available only before any fuel is added.
    panelPayButton.SetActive(false);
    panelExitButton.SetActive(true);
    panel.SetActive(true);
  }

  public void HidePanel()
  {
    panel.SetActive(false);
  }

  public void PayClick()
  {
    City2017Stats.SendNewEvent("Screen - Fuel - PayClick");
    City2017SoundManager.PlayButtonSound1();
    HidePanel();

    ShowSummary();

  }

  public void ExitClick()
  {
    City2017Stats.SendNewEvent("Screen - Fuel - ExitClick");
    City2017SoundManager.PlayButtonSound1();
    HidePanel();
    // Leaving this way calls StartRefuelingPump without charging, without hiding the screen object
    // and without saving fuel.
    City2017GameCore.StartRefuelingPump();
    if(cameraInside)
    {
      City2017CameraMenager.SetNextCamera();
    }
  }

  public void ShowSummary()
  {
    City2017GameCore.Hide3dPhone();
    walletLabel.SetActive(true);
    leftPanel.SetActive(true);
    centerPanel.SetActive(true);
    // The summary freezes the bill here. For example, a bill of 1234 shows as "-$1,234", with a
    // culture-dependent separator.
    price = bill;
    priceText.text = "-$" + String.Format("{0:N0}", price);

    backImage.CrossFadeAlpha( 1f, 0.5f, false );
    // Staggered delays run the sequence: backdrop and centre panel first, left panel at 0.5 s,
    // lines at 1 and 1.5 s, buttons at 1.2 and 1.7 s.
    leftPanel.transform.DOScale(new Vector3(0.25f, 0.25f, 1f), 0.5f).SetDelay(0.5f).SetEase(Ease.OutBack);
    // Slides the centre panel from 20 units beyond the screen height down to yPosition.
    centerPanel.GetComponent<GUIMove>().SetData(new Vector2(centerPanel.transform.position.x, UnityEngine.Screen.currentResolution.height + 20f), new Vector2(centerPanel.transform.position.x, yPosition), 0.5f, 0.5f, true);
    payButtonLine.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetDelay(1f).SetEase(Ease.OutBack);
    playAdButtonLine.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetDelay(1.5f).SetEase(Ease.OutBack);
    payButton.transform.DOScale(new Vector3(5f, 5f, 1f), 0.5f).SetDelay(1.2f).SetEase(Ease.OutBack);
    playAdButton.transform.DOScale(new Vector3(5f, 5f, 1f), 0.5f).SetDelay(1.7f).SetEase(Ease.OutBack);

    // The ad bonus panel is offered only if a rewarded or a plain full-screen ad can be shown.
    if(City2017ADS.AdsRewardedIsAvailable() || City2017ADS.AdsIsAvailable())
    {
      City2017Stats.SendNewEvent("Screen - Fuel - AdsIsAvailable");
      ShowBonus();
    }
  }

  IEnumerator StartShowBonusAnimation(float waitTime)
  {
    yield return new WaitForSeconds(waitTime);
    rightPanel.SetActive(true);
    rightPanel.GetComponent<GUIMove>().SetData(new Vector2(rightPanel.transform.position.x, UnityEngine.Screen.currentResolution.height + 20f), new Vector2(rightPanel.transform.position.x, yPosition), 0.5f, 0f, true);
  }

  void ShowBonus ()
  {
    // Started by name so the bonus panel arrives 1 s after the summary begins.
    StartCoroutine("StartShowBonusAnimation", 1f);
  }

  void HideBonus ()
  {
    // Slides the bonus panel from where it is back up past the screen height.
    rightPanel.GetComponent<GUIMove>().SetData(new Vector2(rightPanel.transform.position.x, rightPanel.transform.position.y), new Vector2(rightPanel.transform.position.x, UnityEngine.Screen.currentResolution.height + 20f), 0.5f, 0f, true);
  }

  public void Hide()
  {
    gameObject.SetActive(false);
    if(cameraInside) { City2017CameraMenager.SetNextCamera(); }
  }

  public void ClickPay()
  {
    Debug.Log("ClickPay");
    City2017Stats.SendNewEvent("Screen - Fuel - ClickPay");
    City2017Stats.SendNewCustomEvent("Screen - Fuel - ClickPay", "Bill", price);
    City2017Stats.SendNewCustomEvent("Screen - Fuel - ClickPay - Wallet", "Wallet", City2017DataStore.GetWallet());
    City2017AdManager.TickCounter("Fuel");


    // The wallet is charged the frozen price. StartRefuelingPump, Hide and SaveFuel close the
    // visit in the same way as the ad paths do.
    City2017DataStore.SpendMoney(price);
    City2017GameCore.StartRefuelingPump();
    Hide();
    City2017SoundManager.PlayButtonSound1();
    City2017DataStore.SaveFuel();
  }

  public void ExtraClick()
  {
    City2017Stats.SendNewEvent("Screen - Fuel - ExtraClick");
    City2017Stats.SendNewCustomEvent("Screen - Fuel - ExtraClick", "Bill", price);
    City2017Stats.SendNewCustomEvent("Screen - Fuel - ExtraClick - Wallet", "Wallet", City2017DataStore.GetWallet());
    Debug.Log("ExtraClick");
    HideBonus();
    ShowBonusAds();
    City2017SoundManager.PlayButtonSound1();
 }

  public void ShowBonusAds()
  {
    Debug.Log("ShowBonusAds");
    // Rewarded path: the screen waits for the ad result events before finishing.
    if(City2017ADS.AdsRewardedIsAvailable())
    {
      City2017ADS.RewardedAdsStartShow += RewardedAdsStartShow;
      City2017ADS.RewardedAdComplete += RewardedAdComplete;
      City2017ADS.RewardedAdInComplete += RewardedAdInComplete;
      City2017ADS.ShowFullScreenRewardedAd("Screen - Fuel");

      City2017Stats.SendNewEvent("Screen - Fuel - ShowBonusAds - AdsRewardedIsAvailable");
    } else
    {
      // Plain ad path: the visit finishes right after the ad is requested, without waiting for it
      // to end and without charging.
      if(City2017ADS.AdsIsAvailable())
      {
        City2017ADS.ShowFullScreenAd("Screen - Fuel");
        City2017GameCore.StartRefuelingPump();
        Hide();

        City2017DataStore.SaveFuel();

        City2017Stats.SendNewEvent("Screen - Fuel - ShowBonusAds - AdsIsAvailable");
      } else
      {
        City2017Stats.SendNewEvent("Screen - Fuel - ShowBonusAds - NoAdsIsAvailable");
      }
    }
  }

  void RewardedAdsStartShow()
  {
    Debug.Log("RewardedAdsStartShow");
    City2017Stats.SendNewEvent("Screen - Fuel - RewardedAdsStartShow");
  }

  void RewardedAdComplete()
  {
    Debug.Log("RewardedAdComplete");
    City2017Stats.SendNewEvent("Screen - Fuel - RewardedAdComplete");
    // Every handler is unsubscribed on either outcome, so a later ShowBonusAds does not add a
    // second set of handlers.
    City2017ADS.RewardedAdsStartShow -= RewardedAdsStartShow;
    City2017ADS.RewardedAdComplete -= RewardedAdComplete;
    City2017ADS.RewardedAdInComplete -= RewardedAdInComplete;
    City2017GameCore.StartRefuelingPump();
    Hide();
    City2017DataStore.SaveFuel();
  }

  /// <summary>
  /// An unfinished ad only unsubscribes. The summary stays open (ExtraClick already slid the bonus
  /// panel away), so the player can still pay.
  /// </summary>
  void RewardedAdInComplete()
  {
    Debug.Log("RewardedAdInComplete");
    City2017Stats.SendNewEvent("Screen - Fuel - RewardedAdInComplete");
    City2017ADS.RewardedAdsStartShow -= RewardedAdsStartShow;
    City2017ADS.RewardedAdComplete -= RewardedAdComplete;
    City2017ADS.RewardedAdInComplete -= RewardedAdInComplete;
  }

  void InitFuel ()
  {
    fuelFuled = 0f;
    maxFuel = 0f;
    startFuel = 0f;
    bill = 0f;

    fuelDisplay.SetValue(0);
    moneyDisplay.SetValue(0);

    startFuel = City2017CarSettings.GetFuel();
    // For example, a capacity of 50 with 42 in the tank gives 8. A full tank gives 0, which is
    // raised to 1, so the first pumping step reaches the limit.
    maxFuel = City2017CarSettings.GetMaxFuel() - City2017CarSettings.GetFuel();
    if(maxFuel < 1f) maxFuel = 1f;
    fuelIsMax = false;
  }

  public void StartFuel()
  {
    // Pressing after the tank is full, or while already pumping, only plays the end sound.
    if(!fuelIsMax && !fuelIsActive)
    {
      fuelIsActive = true;
      City2017SoundManager.PlayFuelPompSound();

      panelPayButton.SetActive(true);
      panelExitButton.SetActive(false);
    } else
    {
      City2017SoundManager.PlayFuelEndSound();
    }
  }

  public void StopFuel()
  {
    fuelIsActive = false;
    City2017SoundManager.StopFuelPompSound();
  }

  public void FixedUpdate()
  {
    if(fuelIsActive && !fuelIsMax)
    {
      // Inside FixedUpdate, Time.deltaTime is the fixed step. At 0.02 s each step adds 0.075,
      // which is 3.75 per second.
      fuelFuled += 0.0015f/Time.deltaTime;
      // The first step jumps straight to 1, so at least one whole unit is always billed.
      if(fuelFuled < 1.0f) fuelFuled = 1.0f;
      // Reaching the room left stops pumping and clamps the amount, so the tank is never
      // overfilled.
      if(fuelFuled >= maxFuel)
      {
        City2017SoundManager.PlayFuelEndSound();
        fuelFuled = maxFuel;
        fuelIsMax = true;
        StopFuel();
      }
      // The cast applies to fuelFuled alone, so only whole units are billed. For example, 3.9
      // units at a FuelPrice of 2 gives 6. The bill is capped at 999.
      bill = (int)fuelFuled * City2017RemoteSettings.FuelPrice;
      if(bill > 999f) bill = 999f;

      fuelDisplay.SetValue((int)fuelFuled);
      moneyDisplay.SetValue((int)bill);

      // Writes the absolute fill ratio. For example, 42 at start plus 5 added, with a maximum of
      // 50, gives 0.94.
      City2017CarSettings.SetFuelPercent((startFuel + fuelFuled)/City2017CarSettings.GetMaxFuel());
    }
  }
}
