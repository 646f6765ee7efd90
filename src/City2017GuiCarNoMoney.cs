/*
 * Coordinates a screen shown for a given car. It hides the car and shows the opps screen; when
 * that screen closes, it either moves on to the special offer screen or closes itself. Each hide
 * handler unsubscribes itself, so repeated showings do not stack handlers. Hide raises
 * noMoneyScreenHide, shows the car again and deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class City2017GuiCarNoMoney : MonoBehaviour
{
    [SerializeField]
    private City2017CarManager carManager;

    [SerializeField]
    private City2017GuiCarShopOpps oppsScreen;
    [SerializeField]
    private City2017GuiCarShopSpecial specialScreen;

    public delegate void noMoneyDelegate();
    public event noMoneyDelegate noMoneyScreenHide;

    private string carCodeName;

    /// <summary>
    /// Set from Show's argument; when false, the special screen is skipped even if an ad could
    /// play.
    /// </summary>
    private bool showAdAvaliable = true;

    void Start()
    {
        this.gameObject.SetActive(false);
    }

    public void Show(bool showAd, string carName)
    {
        carCodeName = carName;

        City2017Stats.SendNewEvent("Screen - CarNoMoney - Show");
        City2017Stats.SendNewEvent("Screen - CarNoMoney - Show - " + carCodeName);

        showAdAvaliable = showAd;

        carManager.HideCar();

        this.gameObject.SetActive(true);

        this.oppsScreen.oppsScreenHide += this.OppsScreenHide;
        this.oppsScreen.Show();
    }

    public void Hide()
    {
        City2017Stats.SendNewEvent("Screen - CarNoMoney - Hide");
        City2017Stats.SendNewEvent("Screen - CarNoMoney - Hide - " + carCodeName);

        // Removing a handler that is not subscribed has no effect. This line matters only when
        // Hide runs while the opps screen handler is still attached.
        this.oppsScreen.oppsScreenHide -= this.OppsScreenHide;

        noMoneyScreenHide();

        carManager.ShowCar();

        this.gameObject.SetActive(false);
    }

    private void OppsScreenHide()
    {
        Debug.Log("OppsScreenHide");

        this.oppsScreen.oppsScreenHide -= this.OppsScreenHide;



        // The special screen needs both the caller's permission and an available ad; otherwise the
        // whole flow closes here.
        if (showAdAvaliable && (City2017ADS.AdsRewardedIsAvailable() || City2017ADS.AdsIsAvailable()))
        {
            Debug.Log("OppsScreenHide specialScreen");

            ShowSpecialScreen();
        }
        else
        {
            City2017Stats.SendNewEvent("Screen - CarNoMoney - OppsScreenHide");
            City2017Stats.SendNewEvent("Screen - CarNoMoney - OppsScreenHide - " + carCodeName);

            this.Hide();
        }
    }

    private void ShowSpecialScreen()
    {
        City2017Stats.SendNewEvent("Screen - CarNoMoney - ShowSpecialScreen");
        City2017Stats.SendNewEvent("Screen - CarNoMoney - ShowSpecialScreen - " + carCodeName);

        specialScreen.specialScreenHide += this.SpecialScreenHide;
        // Passes the remotely set bonus price and the car code name to the special screen.
        specialScreen.Show(City2017RemoteSettings.PriceBonus, carCodeName);
    }

    private void SpecialScreenHide()
    {
        Debug.Log("SpecialScreenHide");

        specialScreen.specialScreenHide -= this.SpecialScreenHide;

        this.Hide();
    }
}
