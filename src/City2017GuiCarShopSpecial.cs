/*
 * Offers a money reward for watching an ad. Show stores the reward and car name, writes the label
 * and starts the falling coins. ShowAd grants the reward when a rewarded ad completes, or at once
 * when only a plain ad can play. A rewarded ad left unfinished closes the dialog without the
 * reward. Each path that hides the dialog raises specialScreenHide first.
 */
using UnityEngine;
using UnityEngine.UI;

public class City2017GuiCarShopSpecial : MonoBehaviour
{
    [SerializeField]
    private GameObject priceLabel;
    [SerializeField]
    private ParticleSystem fallingCoins;
    private GameObject coins;
    private float specialPrice;
    private string carCodeName;

    public event City2017GuiCarShopSpecial.specialDelegate specialScreenHide;

    private void Start()
    {
        this.gameObject.SetActive(false);
    }

    public void Show(float price, string carName)
    {
        this.carCodeName = carName;
        City2017Stats.SendNewEvent("Screen - CarShopSpecial - Show");
        City2017Stats.SendNewEvent("Screen - CarShopSpecial - Show - " + this.carCodeName);
        Debug.Log("City2017GuiCarShopSpecial show");
        this.specialPrice = price;
        // Example: a price of 2500 reads "GET $2,500".
        this.priceLabel.GetComponent<Text>().text = "GET $" + this.specialPrice.ToString("#,###0");
        this.gameObject.SetActive(true);
        this.fallingCoins.Play();
    }

    /// <summary>
    /// Removing a delegate that was never added does nothing in C#, so these lines also work when
    /// ShowAd never subscribed. Only this exit ticks the shop ad counter.
    /// </summary>
    public void Close()
    {
        City2017ADS.RewardedAdsStartShow -= new City2017ADS.adsDelegate(this.RewardedAdsStartShow);
        City2017ADS.RewardedAdComplete -= new City2017ADS.adsDelegate(this.RewardedAdComplete);
        City2017ADS.RewardedAdInComplete -= new City2017ADS.adsDelegate(this.RewardedAdInComplete);
        City2017Stats.SendNewEvent("Screen - CarShopSpecial - Close");
        City2017Stats.SendNewEvent("Screen - CarShopSpecial - Close - " + this.carCodeName);
        Debug.Log("City2017GuiCarShopSpecial Close");
        City2017AdManager.TickCounter("Shop");
        this.specialScreenHide();
        this.gameObject.SetActive(false);
    }

    public void ShowAd()
    {
        Debug.Log("City2017GuiCarShopSpecial ShowAd");
        // The rewarded path defers the reward to RewardedAdComplete. The plain-ad path adds the
        // money right away and closes. With no ad, only analytics are sent and the dialog stays
        // open.
        if (City2017ADS.AdsRewardedIsAvailable())
        {
            City2017Stats.SendNewEvent("Screen - CarShopSpecial - AdsRewardedIsAvailable");
            City2017Stats.SendNewEvent("Screen - CarShopSpecial - AdsRewardedIsAvailable - " + this.carCodeName);
            City2017ADS.RewardedAdsStartShow += new City2017ADS.adsDelegate(this.RewardedAdsStartShow);
            City2017ADS.RewardedAdComplete += new City2017ADS.adsDelegate(this.RewardedAdComplete);
            City2017ADS.RewardedAdInComplete += new City2017ADS.adsDelegate(this.RewardedAdInComplete);
            City2017ADS.ShowFullScreenRewardedAd("Screen - CarShopSpecial");
        }
        else if (City2017ADS.AdsIsAvailable())
        {
            City2017Stats.SendNewEvent("Screen - CarShopSpecial - AdsIsAvailable");
            City2017Stats.SendNewEvent("Screen - CarShopSpecial - AdsIsAvailable - " + this.carCodeName);
            City2017ADS.ShowFullScreenAd("Screen - CarShopSpecial");
            City2017DataStore.AddMoney(this.specialPrice);
            this.specialScreenHide();
            this.gameObject.SetActive(false);
        }
        else
        {
            City2017Stats.SendNewEvent("Screen - CarShopSpecial - NOAdsIsAvailable");
            City2017Stats.SendNewEvent("Screen - CarShopSpecial - NOAdsIsAvailable - " + this.carCodeName);
        }
    }

    private void RewardedAdsStartShow()
    {
        Debug.Log("RewardedAdsStartShow");
        City2017Stats.SendNewEvent("Screen - CarShopSpecial - RewardedAdsStartShow");
        City2017Stats.SendNewEvent("Screen - CarShopSpecial - RewardedAdsStartShow - " + this.carCodeName);
    }

    /// <summary>
    /// Adds the reward and drops all three subscriptions, so a later ShowAd does not stack
    /// handlers; then it closes.
    /// </summary>
    private void RewardedAdComplete()
    {
        Debug.Log("RewardedAdComplete");
        City2017Stats.SendNewEvent("Screen - CarShopSpecial - RewardedAdComplete");
        City2017Stats.SendNewEvent("Screen - CarShopSpecial - RewardedAdComplete - " + this.carCodeName);
        City2017DataStore.AddMoney(this.specialPrice);
        City2017ADS.RewardedAdsStartShow -= new City2017ADS.adsDelegate(this.RewardedAdsStartShow);
        City2017ADS.RewardedAdComplete -= new City2017ADS.adsDelegate(this.RewardedAdComplete);
        City2017ADS.RewardedAdInComplete -= new City2017ADS.adsDelegate(this.RewardedAdInComplete);
        this.specialScreenHide();
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Drops the subscriptions and closes without adding money.
    /// </summary>
    private void RewardedAdInComplete()
    {
        City2017Stats.SendNewEvent("Screen - CarShopSpecial - RewardedAdInComplete");
        City2017Stats.SendNewEvent("Screen - CarShopSpecial - RewardedAdInComplete - " + this.carCodeName);
        Debug.Log("RewardedAdInComplete");
        City2017ADS.RewardedAdsStartShow -= new City2017ADS.adsDelegate(this.RewardedAdsStartShow);
        City2017ADS.RewardedAdComplete -= new City2017ADS.adsDelegate(this.RewardedAdComplete);
        City2017ADS.RewardedAdInComplete -= new City2017ADS.adsDelegate(this.RewardedAdInComplete);
        this.specialScreenHide();
        this.gameObject.SetActive(false);
    }

    public delegate void specialDelegate();
}
