/*
 * Runs a car-service screen. Show resets every widget to a hidden or zero-scale state, and
 * ShowSummary then prices the repair and plays staggered DOTween animations. When any ad is
 * available, a bonus panel slides in after one second. The player can pay (PayClick), watch an ad
 * (ExtraClick, where a finished rewarded ad or a shown interstitial calls Pay(true) with no
 * charge) or exit. Each of these closing paths fades backImage in, ends the service as the
 * fade-out starts, and deactivates the object when it completes. price is set only by ShowSummary
 * and then read by Pay, ClickPay and the stats calls, so ShowSummary must run before any of them.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class City2017GUIService : MonoBehaviour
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
    private Image backImage;
    
    [SerializeField]
    private Text priceText;
    
    /// <summary>
    /// Bill from GetBill, stored by ShowSummary; spent by Pay(false) and ClickPay.
    /// </summary>
    private float price;
    
    /// <summary>
    /// Resting world y of the center panel, captured in Reset; the center and right panels slide
    /// down to it.
    /// </summary>
    private float yPosition;
    
    [SerializeField]
    private GameObject panelPayButton;
    
    [SerializeField]
    private GameObject panelExitButton;
    
    [SerializeField]
    private GameObject closeButton;

    [SerializeField] private City2017HUDDigitDisplay moneyDisplay;
    [SerializeField] private City2017HUDDigitDisplay fuelDisplay;
    [SerializeField] private City2017HUDDigitDisplay fuelPriceDisplay;

    private bool cameraInside;

    private void Start()
    {
        // Hides the screen on its first frame.
        gameObject.SetActive(false);
    }
    
    private void Update()
    {
    }
    
    private void Reset()
    {
        // Read before the panels are deactivated or moved, so it records the layout's own height.
        yPosition = centerPanel.transform.position.y;
        closeButton.SetActive(false);
        // DOFade with zero duration sets the colour alpha to 178/255 at once. CrossFadeAlpha then
        // zeroes the canvas renderer alpha, so the backdrop stays invisible until ShowSummary
        // cross-fades it back to 1 and it shows at that 178/255 tint.
        backImage.DOFade(178 / 255f, 0);
        walletLabel.GetComponent<Text>().text = "$ " + City2017DataStore.GetWallet().ToString("#,###0");
        backImage.CrossFadeAlpha(0, 0, false);
        // Panels and buttons collapse to zero in x and y so they can grow back. The lines keep x
        // at 1 and zero only y, so they unfold vertically.
        leftPanel.transform.localScale = new Vector3(0, 0, 1);
        payButton.transform.localScale = new Vector3(0, 0, 1);
        playAdButton.transform.localScale = new Vector3(0, 0, 1);
        payButtonLine.transform.localScale = new Vector3(1, 0, 1);
        playAdButtonLine.transform.localScale = new Vector3(1, 0, 1);
        bottomBanner.SetActive(false);
        walletLabel.SetActive(false);
        leftPanel.SetActive(false);
        centerPanel.SetActive(false);
        rightPanel.SetActive(false);
    }

    public void Show()
    {
        City2017Stats.SendNewEvent("Screen - Service - Show");
        City2017Stats.SendNewCustomEvent("Screen - Service - Show - Wallet", "Wallet", City2017DataStore.GetWallet());
        // Reset must come first so the summary animations start from the hidden states.
        Reset();
        ShowSummary();
    }
    
    public void ShowPanel()
    {
        // In this panel only the exit button is offered.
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
        City2017SoundManager.PlayButtonSound1();
        City2017AdManager.TickCounter("Service");
        Pay(false);
    }

    /// <summary>
    /// free skips the charge only; the condition is set to full either way. Timeline: fade to
    /// opaque over 0.5 s, stay opaque until 1.5 s, then fade out. ShowCar runs at 1.5 s and Hide at
    /// 2.0 s.
    /// </summary>
    private void Pay(bool free)
    {
        walletLabel.SetActive(false);
        leftPanel.SetActive(false);
        centerPanel.SetActive(false);
        rightPanel.SetActive(false);
        bottomBanner.SetActive(false);
        closeButton.SetActive(false);
        City2017CarSettings.SetConditionPercent(1);

        if (!free)
        {
            City2017DataStore.SpendMoney(price);
        }
        backImage.DOFade(1, 0.5f);
        City2017SoundManager.PlayGarageRepair();
        backImage.DOFade(0, 0.5f)
            .SetDelay(1.5f)
            .OnStart(()=>ShowCar())
            .OnComplete(() => Hide());
    }

    private void ShowCar()
    {
        HideAfterRepair();
        City2017GameCore.StartRepairCar();
    }
    
    public void ExitClick()
    {
        City2017Stats.SendNewEvent("Screen - Service - ExitClick");
        City2017AdManager.TickCounter("Service");
        walletLabel.SetActive(false);
        leftPanel.SetActive(false);
        centerPanel.SetActive(false);
        rightPanel.SetActive(false);
        bottomBanner.SetActive(false);
        closeButton.SetActive(false);
        // Same fade as Pay but with a 0.5 s delay, so the fade-out starts as the fade-in ends.
        // ShowCar runs at 0.5 s and Hide at 1.0 s. No money is spent and the condition is
        // unchanged.
        backImage.DOFade(1, 0.5f);

        backImage.DOFade(0, 0.5f)
            .SetDelay(0.5f)
            .OnStart(()=>ShowCar())
            .OnComplete(() => Hide());
    }

    private void HideAfterRepair()
    {
        City2017GameCore.EndCarService();
        City2017GameplayMenager.UnblockCar();
    }
    
    private float GetBill()
    {
        // Costs 5 per missing condition point, with a minimum of 50. Max 100 and condition 80
        // gives 20 × 5 = 100. Condition 95 gives 25, which is raised to 50. Full condition also
        // bills 50.
        float repairPrice = City2017CarSettings.GetMaxCondition() - City2017CarSettings.GetCondition();
        repairPrice *= 5;

        if (repairPrice < 50)
        {
            repairPrice = 50;
        }
        return repairPrice;
    }

    public void ShowSummary()
    {
        City2017GameCore.Hide3dPhone();
        walletLabel.SetActive(true);
        leftPanel.SetActive(true);
        centerPanel.SetActive(true);
        price = GetBill();
        // N0 adds group separators and no decimals in the current culture, e.g. 1250 gives
        // "-$1,250".
        priceText.text = "-$" + string.Format("{0:N0}", price);
        backImage.CrossFadeAlpha(1, 0.5f, false);
        // Staggered reveal: left panel at 0.5 s, line scales at 1.0 s and 1.5 s, buttons at 1.2 s
        // and 1.7 s. The buttons finish by 2.2 s.
        leftPanel.transform.DOScale(new Vector3(0.25f, 0.25f, 1), 0.5f)
            .SetDelay(0.5f)
            .SetEase(Ease.OutBack);

        // The center panel starts 20 px above the screen resolution's height and moves down to
        // yPosition.
        centerPanel.GetComponent<GUIMove>().SetData(
            new Vector2(centerPanel.transform.position.x, Screen.currentResolution.height + 20), 
            new Vector2(centerPanel.transform.position.x, yPosition), 
            0.5f, 
            0.5f, 
            true
        );
        payButtonLine.transform.DOScale(new Vector3(1, 1, 1), 0.5f)
            .SetDelay(1f)
            .SetEase(Ease.OutBack);

        playAdButtonLine.transform.DOScale(new Vector3(1, 1, 1), 0.5f)
            .SetDelay(1.5f)
            .SetEase(Ease.OutBack);

        payButton.transform.DOScale(new Vector3(5, 5, 1), 0.5f)
            .SetDelay(1.2f)
            .SetEase(Ease.OutBack);
        
        playAdButton.transform.DOScale(new Vector3(5, 5, 1), 0.5f)
            .SetDelay(1.7f)
            .SetEase(Ease.OutBack);

        // The close button appears only once the last button animation has finished.
        Invoke("ShowCloseButton", 2.2f);
        
        // The bonus is offered if either a rewarded ad or a full-screen ad is available.
        if (City2017ADS.AdsRewardedIsAvailable() || City2017ADS.AdsIsAvailable())
        {
            City2017Stats.SendNewEvent("Screen - Service - AdsIsAvailable");
            ShowBonus();
        }
    }
    
    private IEnumerator StartShowBonusAnimation(float waitTime)
    {
        // Waits, then activates the right panel and slides it from above the screen to yPosition.
        yield return new WaitForSeconds(waitTime);
        rightPanel.SetActive(true);
        rightPanel.GetComponent<GUIMove>().SetData(
            new Vector2(rightPanel.transform.position.x, Screen.currentResolution.height + 20), 
            new Vector2(rightPanel.transform.position.x, yPosition), 
            0.5f, 
            0,
            true
        );
    }

    private void ShowBonus()
    {
        // The string form of StartCoroutine passes 1f as waitTime.
        StartCoroutine("StartShowBonusAnimation", 1f);
    }
    
    private void HideBonus()
    {
        // Slides the right panel from where it is to above the screen; it stays active.
        rightPanel.GetComponent<GUIMove>().SetData(
            new Vector2(rightPanel.transform.position.x, rightPanel.transform.position.y),
            new Vector2(rightPanel.transform.position.x, Screen.currentResolution.height + 20), 
            0.5f, 
            0, 
            true
        );
    }
    
    public void Hide()
    {
        gameObject.SetActive(false);
        // The camera advances only when cameraInside is true.
        if (cameraInside)
        {
            City2017CameraMenager.SetNextCamera();
        }
    }
    
    /// <summary>
    /// Charges price and starts the refuelling pump, hiding at once with no fade. The condition is
    /// left as it is. The wallet stat is read after spending.
    /// </summary>
    public void ClickPay()
    {
        Debug.Log("ClickPay");
        City2017DataStore.SpendMoney(price);
        City2017GameCore.StartRefuelingPump();
        Hide();
        City2017SoundManager.PlayButtonSound1();
        City2017DataStore.SaveFuel();
        City2017Stats.SendNewEvent("Screen - Service - ClickPay");
        City2017Stats.SendNewCustomEvent("Screen - Service - ClickPay", "Bill", price);
        City2017Stats.SendNewCustomEvent("Screen - Service - ClickPay - Wallet", "Wallet", City2017DataStore.GetWallet());
    }
    
    /// <summary>
    /// The bonus panel slides away before the ad logic runs.
    /// </summary>
    public void ExtraClick()
    {
        Debug.Log("ExtraClick");
        HideBonus();
        ShowBonusAds();
        City2017SoundManager.PlayButtonSound1();
        City2017Stats.SendNewEvent("Screen - Service - ExtraClick");
        City2017Stats.SendNewCustomEvent("Screen - Service - ExtraClick", "Bill", price);
        City2017Stats.SendNewCustomEvent("Screen - Service - ClickPay - Wallet", "Wallet", City2017DataStore.GetWallet());
    }
    
    public void ShowBonusAds()
    {
        Debug.Log("ShowBonusAds");
        // A rewarded ad is preferred. The handlers are subscribed before showing so its completion
        // events reach this screen.
        if (City2017ADS.AdsRewardedIsAvailable())
        {
            City2017ADS.RewardedAdsStartShow += RewardedAdsStartShow;
            City2017ADS.RewardedAdComplete += RewardedAdComplete;
            City2017ADS.RewardedAdInComplete += RewardedAdInComplete;
            City2017ADS.ShowFullScreenRewardedAd("Screen - Service");
            City2017Stats.SendNewEvent("Screen - Service - ShowBonusAds - AdsRewardedIsAvailable ");
        }
        else if (City2017ADS.AdsIsAvailable())
        {
            // The full-screen path repairs for free at once, without waiting for the ad to close.
            City2017ADS.ShowFullScreenAd("Screen - Service");
            City2017Stats.SendNewEvent("Screen - Service - ShowBonusAds - AdsIsAvailable ");
            Pay(true);
        }
        else
        {
            // With no ad available, nothing else happens and the summary stays up.
            City2017Stats.SendNewEvent("Screen - Service - ShowBonusAds - NoAdsIsAvailable ");
        }
    }

    private void RewardedAdsStartShow()
    {
        Debug.Log("RewardedAdsStartShow");
        City2017Stats.SendNewEvent("Screen - Service - RewardedAdsStartShow");
    }

    private void RewardedAdComplete()
    {
        Debug.Log("RewardedAdComplete");
        City2017Stats.SendNewEvent("Screen - Service - RewardedAdComplete");
        // All three handlers are removed so they don't stack when ShowBonusAds subscribes again,
        // or fire for a later ad.
        City2017ADS.RewardedAdsStartShow -= RewardedAdsStartShow;
        City2017ADS.RewardedAdComplete -= RewardedAdComplete;
        City2017ADS.RewardedAdInComplete -= RewardedAdInComplete;
        Pay(true);
    }

    /// <summary>
    /// An unfinished rewarded ad only unsubscribes; nothing is repaired and the summary remains
    /// without its bonus panel.
    /// </summary>
    private void RewardedAdInComplete()
    { 
        Debug.Log("RewardedAdInComplete");
        City2017Stats.SendNewEvent("Screen - Service - RewardedAdInComplete");
        City2017ADS.RewardedAdsStartShow -= RewardedAdsStartShow;
        City2017ADS.RewardedAdComplete -= RewardedAdComplete;
        City2017ADS.RewardedAdInComplete -= RewardedAdInComplete;
    }

    private void ShowCloseButton()
    {
        // Invoked by name from ShowSummary 2.2 s after the summary opens.
        closeButton.SetActive(true);
    }
}
