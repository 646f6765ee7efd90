/*
 * Runs the car shop screen. ShowCar stores a car's price and stats, pauses the car, mutes the city
 * and shows a loader. After 1.6 s it reveals buttons chosen by whether the car is already bought,
 * whether any ad can play and whether the wallet covers the discounted price. StartShowAnimation
 * or StartNextAnimation then hides the loader and animates the stat bars. Buy and select handlers
 * call carManager.ChangeCar and then CloseScreen, which resumes the car and unmutes the city; they
 * spend from City2017DataStore except when selecting an owned car. A static lockChange flag keeps
 * the next/previous arrows inert from a car request until UnlockChange runs.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class City2017GuiCarShop : MonoBehaviour
{
    /// <summary>
    /// Holds the shop's sub-dialogs; of these, only the no-money screen is opened from this class.
    /// </summary>
    [SerializeField]
    private City2017GuiCarShop.CarShopScreens screens;
    [SerializeField]
    private City2017CarManager carManager;
    [SerializeField]
    private GameObject walletLabel;
    [SerializeField]
    private GameObject captionLabel;
    [SerializeField]
    private GameObject selectButton;
    [SerializeField]
    private GameObject nextButton;
    [SerializeField]
    private GameObject prevButton;
    [SerializeField]
    private GameObject buyButton;
    [SerializeField]
    private GameObject buyButtonMini;
    [SerializeField]
    private GameObject buyButtonAd;
    [SerializeField]
    private Text buyButtonCaption;
    [SerializeField]
    private Text buyButtonMiniCaption;
    [SerializeField]
    private Text buyButtonAdCaption;
    [SerializeField]
    private GameObject speedBar;
    [SerializeField]
    private GameObject fuelBar;
    [SerializeField]
    private GameObject healtBar;
    [SerializeField]
    private GameObject closeButton;
    private float barsYPositon;
    [SerializeField]
    private GameObject loader;
    [SerializeField]
    private VehicleControl car;
    /// <summary>
    /// Cached in Start; CloseScreen clears its isKinematic flag.
    /// </summary>
    private Rigidbody carRigidbody;
    private float carPrice;
    /// <summary>
    /// Price times City2017RemoteSettings.PriceDiscount, set in ShowCar; it is shown on the ad
    /// button and spent by the ad purchase paths.
    /// </summary>
    private float carHalfPrice;
    private float carSpeed;
    private float carFuel;
    private float carCondition;
    /// <summary>
    /// Static, so every instance shares it; while true, ShowNextCar and ShowPrevCar return at once.
    /// </summary>
    private static bool lockChange;
    private string carName = string.Empty;

    /// <summary>
    /// Sets the caption's alpha to 0 so the fade in StartShowAnimation starts from transparent, and
    /// keeps the screen hidden until ShowCar activates it.
    /// </summary>
    private void Start()
    {
        this.carRigidbody = this.car.GetComponent<Rigidbody>();
        this.captionLabel.GetComponent<Text>().color = new Color(0.9843137f, 0.88235295f, 0.5019608f, 0.0f);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets the change lock before delegating, so the arrows stay inert until ShowCar's scheduled
    /// UnlockChange fires 1.6 s later.
    /// </summary>
    public void Show(float price, string carCodeName, float speed, float fuel, float condition, bool isNext = false)
    {
        City2017GuiCarShop.lockChange = true;
        this.ShowCar(price, carCodeName, speed, fuel, condition, isNext);
    }

    public void ShowCar(float price, string carCodeName, float speed, float fuel, float condition, bool isNext = false)
    {
        // On a first show the arrows collapse at once with a zero-duration tween; on a switch,
        // HideArrows has already shrunk them.
        if (!isNext)
        {
            this.nextButton.GetComponent<RectTransform>().DOScale(new Vector3(0.0f, 0.0f, 1f), 0.0f);
            this.prevButton.GetComponent<RectTransform>().DOScale(new Vector3(0.0f, 0.0f, 1f), 0.0f);
        }
        Debug.Log("Show pay screen price: " + price);
        City2017Stats.SendNewEvent("Screen - BuyCar - Show");
        City2017Stats.SendNewEvent("Screen - BuyCar - Show - " + carCodeName);
        City2017Stats.SendNewCustomEvent("Screen - BuyCar - Show - Wallet", "Wallet", City2017DataStore.GetWallet());
        City2017Stats.SendNewCustomEvent("Screen - BuyCar - Show - " + carCodeName + " - Wallet", "Wallet", City2017DataStore.GetWallet());
        City2017CarSettings.SetCarStatus(CarStatus.Pause);
        this.carPrice = price;
        this.carSpeed = speed;
        this.carFuel = fuel;
        this.carCondition = condition;
        // Example: a price of 1000 with a PriceDiscount of 0.5 gives 500.
        this.carHalfPrice = this.carPrice * City2017RemoteSettings.PriceDiscount;
        this.carName = carCodeName;
        City2017SoundManager.MuteCity();
        // Every purchase button is hidden before the branch below re-enables the right ones after
        // a delay, so buttons from the previous car do not linger.
        this.selectButton.SetActive(false);
        this.buyButton.SetActive(false);
        this.buyButtonMini.SetActive(false);
        this.buyButtonAd.SetActive(false);
        // The bars and close button are hidden only on a first show. The Show*Bar methods slide in
        // only inactive bars, so on a switch the bars stay in place and only their fill changes.
        if (!isNext)
        {
            this.closeButton.SetActive(false);
            this.speedBar.SetActive(false);
            this.fuelBar.SetActive(false);
            this.healtBar.SetActive(false);
        }
        this.loader.SetActive(true);
        this.barsYPositon = this.speedBar.GetComponent<RectTransform>().position.y;
        // "#,###0" groups thousands and keeps at least one digit, so 12345 shows as "$ 12,345" and
        // 0 as "$ 0".
        this.walletLabel.GetComponent<Text>().text = "$ " + City2017DataStore.GetWallet().ToString("#,###0");
        // The fills drop back here, and the Show*Bar methods reapply the new car's values.
        this.speedBar.GetComponent<City2017HudCarStatBar>().SetProgress(0.0f, 0.5f, 0.0f);
        this.fuelBar.GetComponent<City2017HudCarStatBar>().SetProgress(0.0f, 0.5f, 0.0f);
        this.healtBar.GetComponent<City2017HudCarStatBar>().SetProgress(0.0f, 0.5f, 0.0f);
        // Ownership comes from a per-car preferences flag that defaults to false, so a car with no
        // stored flag counts as not bought.
        if (!PlayerPrefsX.GetBool("Car_" + carCodeName + "_is_bought", false))
        {
            if (City2017ADS.AdsRewardedIsAvailable() || City2017ADS.AdsIsAvailable())
            {
                City2017Stats.SendNewEvent("Screen - BuyCar - Show - AdsIsAvailable");
                City2017Stats.SendNewEvent("Screen - BuyCar - Show - " + carCodeName + " - AdsIsAvailable");
                // The discounted ad offer appears only if the wallet covers carHalfPrice. Example:
                // a wallet of 800 minus 500 is 300, so ShowAdButtons runs; a wallet of 400 gives
                // -100, so only the full-price button appears.
                if ((double)City2017DataStore.GetWallet() - (double)this.carHalfPrice < 0.0)
                {
                    City2017Stats.SendNewEvent("Screen - BuyCar - Show - halfprice < 0");
                    City2017Stats.SendNewEvent("Screen - BuyCar - Show - " + carCodeName + " - halfprice < 0");
                    this.ShowNormalButtons();
                }
                else
                {
                    City2017Stats.SendNewEvent("Screen - BuyCar - Show - halfprice > 0");
                    City2017Stats.SendNewEvent("Screen - BuyCar - Show - " + carCodeName + " - halfprice > 0");
                    this.ShowAdButtons();
                }
            }
            else
            {
                City2017Stats.SendNewEvent("Screen - BuyCar - Show - AdsIsNoAvailable");
                City2017Stats.SendNewEvent("Screen - BuyCar - Show - " + carCodeName + " - AdsIsNoAvailable");
                this.ShowNormalButtons();
            }
            // Caption for a car that has not been bought.
            this.captionLabel.GetComponent<Text>().text = "买一辆车";
        }
        else
        {
            // A bought car gets only the select button, after the same 1.6 s delay as the price
            // buttons.
            this.captionLabel.GetComponent<Text>().text = "选择一辆车";
            this.Invoke("ShowSelectButtons", 1.6f);
        }
        this.gameObject.SetActive(true);
        // This is scheduled on every ShowCar call, so each call eventually clears lockChange and
        // restores the arrows.
        this.Invoke("UnlockChange", 1.6f);
    }

    private void ShowArrows()
    {
        // Grows both arrows from their current scale to full size with an overshooting ease.
        this.nextButton.GetComponent<RectTransform>().DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase<Tweener>(Ease.OutBack);
        this.prevButton.GetComponent<RectTransform>().DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase<Tweener>(Ease.OutBack);
    }

    private void HideArrows()
    {
        this.nextButton.GetComponent<RectTransform>().DOScale(new Vector3(0.0f, 0.0f, 1f), 0.5f).SetEase<Tweener>(Ease.OutBack);
        this.prevButton.GetComponent<RectTransform>().DOScale(new Vector3(0.0f, 0.0f, 1f), 0.5f).SetEase<Tweener>(Ease.OutBack);
    }

    /// <summary>
    /// Sets only the full-price caption; ShowButtons reveals that button after 1.6 s.
    /// </summary>
    private void ShowNormalButtons()
    {
        this.buyButtonCaption.text = "买 - " + this.carPrice.ToString("#,###0");
        // Invoke looks methods up by name at runtime, so renaming ShowButtons or any other method
        // invoked this way breaks the call without a compile error.
        this.Invoke("ShowButtons", 1.6f);
    }

    /// <summary>
    /// Fills both full-price captions and the discounted caption; ShowButtonsAd then reveals the ad
    /// and mini buttons but not the large full-price button.
    /// </summary>
    private void ShowAdButtons()
    {
        this.buyButtonCaption.text = "买 - " + this.carPrice.ToString("#,###0");
        this.buyButtonMiniCaption.text = "买 - " + this.carPrice.ToString("#,###0");
        this.buyButtonAdCaption.text = "买 - " + this.carHalfPrice.ToString("#,###0");
        this.Invoke("ShowButtonsAd", 1.6f);
    }

    private void ShowSelectButtons()
    {
        // The scale is zeroed before activation so the button grows in instead of appearing at
        // full size.
        this.selectButton.GetComponent<RectTransform>().localScale = Vector3.zero;
        this.selectButton.GetComponent<RectTransform>().DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase<Tweener>(Ease.OutBack);
        this.selectButton.SetActive(true);
    }

    /// <summary>
    /// Shared exit for the purchase paths and the close button. Whether the ad button is visible
    /// sets the analytics label and decides whether the shop ad counter ticks.
    /// </summary>
    public void CloseScreen()
    {
        if (this.buyButtonAd.activeSelf)
        {
            City2017AdManager.TickCounter("Shop");
            City2017Stats.SendNewEvent("Screen - BuyCar - CloseScreen AD YES");
            City2017Stats.SendNewEvent("Screen - BuyCar - " + this.carName + " - CloseScreen AD YES");
        }
        else
        {
            City2017Stats.SendNewEvent("Screen - BuyCar - CloseScreen AD NO");
            City2017Stats.SendNewEvent("Screen - BuyCar - " + this.carName + " - CloseScreen AD NO");
        }
        City2017SoundManager.PlayButtonSound1();
        // Hands the car's rigidbody back to physics.
        this.carRigidbody.isKinematic = false;
        // Alpha goes back to 0 so the next StartShowAnimation fades the caption in again.
        this.captionLabel.GetComponent<Text>().color = new Color(0.9843137f, 0.88235295f, 0.5019608f, 0.0f);
        this.gameObject.SetActive(false);
        this.carManager.HideShop();
        // Undoes the mute and the CarStatus.Pause set in ShowCar.
        City2017SoundManager.UnmuteCity();
        City2017CarSettings.SetCarStatus(CarStatus.Run);
    }

    public void HideLoader()
    {
        this.loader.SetActive(false);
    }

    /// <summary>
    /// Reveal for a first show. The caption fades in over 0.5 s after a 0.5 s delay, the bars
    /// follow at 0.5, 0.8 and 1.1 s, and the close button appears at 2.2 s. The loader from ShowCar
    /// stays up until this method or StartNextAnimation runs.
    /// </summary>
    public void StartShowAnimation()
    {
        this.captionLabel.GetComponent<Text>().DOColor(new Color(0.9843137f, 0.88235295f, 0.5019608f, 1f), 0.5f).SetDelay<Tweener>(0.5f);
        this.HideLoader();
        this.Invoke("ShowSpeedBar", 0.5f);
        this.Invoke("ShowFuelBar", 0.8f);
        this.Invoke("ShowHealtBar", 1.1f);
        this.Invoke("ShowCloseButton", 2.2f);
    }

    /// <summary>
    /// Same bar timing, without the caption fade or the close button, since neither is hidden on a
    /// switch.
    /// </summary>
    public void StartNextAnimation()
    {
        this.HideLoader();
        this.Invoke("ShowSpeedBar", 0.5f);
        this.Invoke("ShowFuelBar", 0.8f);
        this.Invoke("ShowHealtBar", 1.1f);
    }

    /// <summary>
    /// An inactive bar is placed at local y -270 and slid up to -204; an active bar only gets its
    /// fill updated.
    /// </summary>
    private void ShowSpeedBar()
    {
        if (!this.speedBar.activeSelf)
        {
            this.speedBar.GetComponent<RectTransform>().localPosition = new Vector3(this.speedBar.GetComponent<RectTransform>().localPosition.x, -270f, this.speedBar.GetComponent<RectTransform>().localPosition.z);
            this.speedBar.SetActive(true);
            this.speedBar.GetComponent<RectTransform>().DOLocalMoveY(-204f, 0.5f, false).SetEase<Tweener>(Ease.OutBack);
        }
        // The stat is divided by 5, so a speed of 4 gives 0.8 and a speed of 5 gives 1.
        this.speedBar.GetComponent<City2017HudCarStatBar>().SetProgress(this.carSpeed / 5f, 0.5f, 0.25f);
    }

    private void ShowFuelBar()
    {
        if (!this.fuelBar.activeSelf)
        {
            this.fuelBar.GetComponent<RectTransform>().localPosition = new Vector3(this.fuelBar.GetComponent<RectTransform>().localPosition.x, -270f, this.fuelBar.GetComponent<RectTransform>().localPosition.z);
            this.fuelBar.SetActive(true);
            this.fuelBar.GetComponent<RectTransform>().DOLocalMoveY(-204f, 0.5f, false).SetEase<Tweener>(Ease.OutBack);
        }
        // Same scaling as the speed bar: a fuel value of 2.5 gives 0.5.
        this.fuelBar.GetComponent<City2017HudCarStatBar>().SetProgress(this.carFuel / 5f, 0.5f, 0.25f);
    }

    private void ShowHealtBar()
    {
        if (!this.healtBar.activeSelf)
        {
            this.healtBar.GetComponent<RectTransform>().localPosition = new Vector3(this.healtBar.GetComponent<RectTransform>().localPosition.x, -270f, this.healtBar.GetComponent<RectTransform>().localPosition.z);
            this.healtBar.SetActive(true);
            this.healtBar.GetComponent<RectTransform>().DOLocalMoveY(-204f, 0.5f, false).SetEase<Tweener>(Ease.OutBack);
        }
        // Same scaling: a condition of 1 gives 0.2.
        this.healtBar.GetComponent<City2017HudCarStatBar>().SetProgress(this.carCondition / 5f, 0.5f, 0.25f);
    }

    private void ShowButtons()
    {
        this.buyButton.GetComponent<RectTransform>().localScale = Vector3.zero;
        this.buyButton.GetComponent<RectTransform>().DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase<Tweener>(Ease.OutBack);
        this.buyButton.SetActive(true);
    }

    private void ShowButtonsAd()
    {
        this.buyButtonAd.GetComponent<RectTransform>().localScale = Vector3.zero;
        this.buyButtonAd.GetComponent<RectTransform>().DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase<Tweener>(Ease.OutBack);
        this.buyButtonAd.SetActive(true);
        this.buyButtonMini.GetComponent<RectTransform>().localScale = Vector3.zero;
        // The mini button's pop starts 0.5 s later, so it follows the ad button.
        this.buyButtonMini.GetComponent<RectTransform>().DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase<Tweener>(Ease.OutBack).SetDelay<Tweener>(0.5f);
        this.buyButtonMini.SetActive(true);
    }

    private void ShowCloseButton()
    {
        this.closeButton.SetActive(true);
    }

    /// <summary>
    /// Full-price buy. A short wallet opens the no-money screen with its ad option on. Otherwise
    /// the price is spent, the shop ad counter ticks, the car changes and the screen closes.
    /// </summary>
    public void NormalPriceButtonPress()
    {
        City2017SoundManager.PlayButtonSound1();
        if ((double)City2017DataStore.GetWallet() - (double)this.carPrice < 0.0)
        {
            City2017Stats.SendNewEvent("Screen - BuyCar - NormalPriceButtonPress NO MONEY");
            City2017Stats.SendNewEvent("Screen - BuyCar - " + this.carName + " - NormalPriceButtonPress NO MONEY");
            this.ShowNoMoney(true);
        }
        else
        {
            City2017Stats.SendNewEvent("Screen - BuyCar - NormalPriceButtonPress");
            City2017Stats.SendNewEvent("Screen - BuyCar - " + this.carName + " - NormalPriceButtonPress");
            City2017AdManager.TickCounter("Shop");
            City2017DataStore.SpendMoney(this.carPrice);
            this.carManager.ChangeCar();
            this.CloseScreen();
        }
    }

    /// <summary>
    /// Same as NormalPriceButtonPress, except that the no-money screen opens with its ad option
    /// off.
    /// </summary>
    public void NormalPriceAdButtonPress()
    {
        City2017SoundManager.PlayButtonSound1();
        if ((double)City2017DataStore.GetWallet() - (double)this.carPrice < 0.0)
        {
            City2017Stats.SendNewEvent("Screen - BuyCar - NormalPriceAdButtonPress NO MONEY");
            City2017Stats.SendNewEvent("Screen - BuyCar - " + this.carName + " - NormalPriceAdButtonPress NO MONEY");
            this.ShowNoMoney(false);
        }
        else
        {
            City2017Stats.SendNewEvent("Screen - BuyCar - NormalPriceAdButtonPress");
            City2017Stats.SendNewEvent("Screen - BuyCar - " + this.carName + " - NormalPriceAdButtonPress");
            City2017AdManager.TickCounter("Shop");
            City2017DataStore.SpendMoney(this.carPrice);
            this.carManager.ChangeCar();
            this.CloseScreen();
        }
    }

    /// <summary>
    /// Used for a bought car, so no money is spent.
    /// </summary>
    public void SelectButtonPress()
    {
        City2017SoundManager.PlayButtonSound1();
        this.carManager.ChangeCar();
        this.CloseScreen();
    }

    public void HalfNormalPriceAdButtonPress()
    {
        City2017SoundManager.PlayButtonSound1();
        this.ShowHalfPriceAds();
    }

    /// <summary>
    /// Discounted buy. With a rewarded ad, the three ad events are subscribed and money is spent
    /// only when RewardedAdComplete fires. With only a plain ad, the discounted price is spent at
    /// once. With neither, only analytics are sent.
    /// </summary>
    public void ShowHalfPriceAds()
    {
        City2017Stats.SendNewEvent("Screen - BuyCar - ShowHalfPriceAds");
        City2017Stats.SendNewEvent("Screen - BuyCar - " + this.carName + " - ShowHalfPriceAds");
        Debug.Log("ShowBonusAds");
        if (City2017ADS.AdsRewardedIsAvailable())
        {
            City2017Stats.SendNewEvent("Screen - BuyCar - ShowHalfPriceAds - AdsRewardedIsAvailable");
            City2017Stats.SendNewEvent("Screen - BuyCar - " + this.carName + " - ShowHalfPriceAds - AdsRewardedIsAvailable");
            City2017ADS.RewardedAdsStartShow += new City2017ADS.adsDelegate(this.RewardedAdsStartShow);
            City2017ADS.RewardedAdComplete += new City2017ADS.adsDelegate(this.RewardedAdComplete);
            City2017ADS.RewardedAdInComplete += new City2017ADS.adsDelegate(this.RewardedAdInComplete);
            City2017ADS.ShowFullScreenRewardedAd("Screen - BuyCar");
        }
        else if (City2017ADS.AdsIsAvailable())
        {
            City2017Stats.SendNewEvent("Screen - BuyCar - ShowHalfPriceAds - AdsIsAvailable");
            City2017Stats.SendNewEvent("Screen - BuyCar - " + this.carName + " - ShowHalfPriceAds - AdsIsAvailable");
            // There is no wallet check here; the ad buttons appear only when ShowCar found that
            // the wallet covered carHalfPrice.
            City2017DataStore.SpendMoney(this.carHalfPrice);
            City2017ADS.ShowFullScreenAd("Screen - BuyCar");
            this.carManager.ChangeCar();
            this.CloseScreen();
        }
        else
        {
            City2017Stats.SendNewEvent("Screen - BuyCar - ShowHalfPriceAds - NO AdsIsAvailable");
            City2017Stats.SendNewEvent("Screen - BuyCar - " + this.carName + " - ShowHalfPriceAds - NO AdsIsAvailable");
        }
    }

    private void RewardedAdsStartShow()
    {
        Debug.Log("RewardedAdsStartShow");
        City2017Stats.SendNewEvent("Screen - BuyCar - RewardedAdsStartShow");
        City2017Stats.SendNewEvent("Screen - BuyCar - " + this.carName + " - RewardedAdsStartShow");
    }

    /// <summary>
    /// All three handlers are removed before spending, so a later ShowHalfPriceAds subscribes
    /// afresh instead of stacking duplicates. A new delegate instance removes the old one because
    /// delegates compare equal by target and method.
    /// </summary>
    private void RewardedAdComplete()
    {
        Debug.Log("RewardedAdComplete");
        City2017Stats.SendNewEvent("Screen - BuyCar - RewardedAdComplete");
        City2017Stats.SendNewEvent("Screen - BuyCar - " + this.carName + " - RewardedAdComplete");
        City2017ADS.RewardedAdsStartShow -= new City2017ADS.adsDelegate(this.RewardedAdsStartShow);
        City2017ADS.RewardedAdComplete -= new City2017ADS.adsDelegate(this.RewardedAdComplete);
        City2017ADS.RewardedAdInComplete -= new City2017ADS.adsDelegate(this.RewardedAdInComplete);
        City2017DataStore.SpendMoney(this.carHalfPrice);
        this.carManager.ChangeCar();
        this.CloseScreen();
    }

    /// <summary>
    /// The ad was not finished, so no money changes and the handlers are removed. After 0.2 s only
    /// the full-price button returns, which withdraws the discounted offer for this showing.
    /// </summary>
    private void RewardedAdInComplete()
    {
        Debug.Log("RewardedAdInComplete");
        City2017Stats.SendNewEvent("Screen - BuyCar - RewardedAdInComplete");
        City2017Stats.SendNewEvent("Screen - BuyCar - " + this.carName + " - RewardedAdInComplete");
        City2017ADS.RewardedAdsStartShow -= new City2017ADS.adsDelegate(this.RewardedAdsStartShow);
        City2017ADS.RewardedAdComplete -= new City2017ADS.adsDelegate(this.RewardedAdComplete);
        City2017ADS.RewardedAdInComplete -= new City2017ADS.adsDelegate(this.RewardedAdInComplete);
        this.buyButton.SetActive(false);
        this.buyButtonMini.SetActive(false);
        this.buyButtonAd.SetActive(false);
        this.Invoke("ShowButtons", 0.2f);
    }

    /// <summary>
    /// Subscribes NoMoneyClosed, which removes itself again, so each opening holds one
    /// subscription.
    /// </summary>
    private void ShowNoMoney(bool showAd)
    {
        this.screens.noMoneyScreen.noMoneyScreenHide += new City2017GuiCarNoMoney.noMoneyDelegate(this.NoMoneyClosed);
        this.screens.noMoneyScreen.Show(showAd, this.carName);
    }

    private void NoMoneyClosed()
    {
        Debug.Log("NoMoneyClosed");
        this.screens.noMoneyScreen.noMoneyScreenHide -= new City2017GuiCarNoMoney.noMoneyDelegate(this.NoMoneyClosed);
        // Re-reads the wallet so the label matches the stored balance once the no-money screen
        // closes.
        this.walletLabel.GetComponent<Text>().text = "$ " + City2017DataStore.GetWallet().ToString("#,###0");
    }

    /// <summary>
    /// Does nothing while locked. Otherwise it locks, hides the arrows and stops the current car
    /// animation before the manager switches cars. The lock stays until UnlockChange runs, which
    /// this class schedules only from ShowCar.
    /// </summary>
    public void ShowNextCar()
    {
        if (City2017GuiCarShop.lockChange)
            return;
        City2017SoundManager.PlayButtonSound1();
        City2017GuiCarShop.lockChange = true;
        this.HideArrows();
        City2017CarManager.KillAnimation();
        City2017CarManager.ShowNextCar();
    }

    /// <summary>
    /// Mirror of ShowNextCar in the other direction.
    /// </summary>
    public void ShowPrevCar()
    {
        if (City2017GuiCarShop.lockChange)
            return;
        City2017SoundManager.PlayButtonSound1();
        City2017GuiCarShop.lockChange = true;
        this.HideArrows();
        City2017CarManager.KillAnimation();
        City2017CarManager.ShowPrevCar();
    }

    /// <summary>
    /// Public, and also invoked by name 1.6 s after each ShowCar.
    /// </summary>
    public void UnlockChange()
    {
        this.ShowArrows();
        City2017GuiCarShop.lockChange = false;
    }

    /// <summary>
    /// Inspector-serialized bundle of the shop's sub-dialogs.
    /// </summary>
    [System.Serializable]
    public class CarShopScreens
    {
        [SerializeField]
        public City2017GuiCarNoMoney noMoneyScreen;
        [SerializeField]
        public City2017GuiCarShopOpps oppsScreen;
        [SerializeField]
        public City2017GuiCarShopSpecial specialScreen;
    }
}
