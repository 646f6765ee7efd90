using UnityEngine;

public class City2017AdManager : MonoBehaviour
{
    /// <summary>
    /// State is static, so it is shared by all instances, and TickCounter, Reset and StartAgressive
    /// work without an instance.
    /// </summary>
    static bool agressiveAdIsEnabled;
    static float lastShowAdTime;
    static float time;

    static float lastTickTime; // Время последнего запроса рекламы
    static float tickTime; // Время между текущим и последним запросом рекламы
    static float counter; // Счетчик тиков

    /// <summary>
    /// Each flag lets its 10, 20 or 30 s event fire only once per shown ad. Reset clears them.
    /// </summary>
    static bool adExitCheck10;
    static bool adExitCheck20;
    static bool adExitCheck30;

    /// <summary>
    /// Reset sets this, and nothing in this class clears it.
    /// </summary>
    static bool adShowed;

    [SerializeField]
    GameObject hud;
    [SerializeField]
    CnControls.DpadAxis speedAxisForward;
    [SerializeField]
    CnControls.DpadAxis speedAxisBackward;
    [SerializeField]
    CnControls.DpadAxis steerAxisLeft;
    [SerializeField]
    CnControls.DpadAxis steerAxisRight;
    [SerializeField]
    CnControls.SimpleButton nitroButton;
    [SerializeField]
    CnControls.SimpleButton breakButton;

    /// <summary>
    /// Start does not enable ads. FixedUpdate does nothing until StartAgressive is called.
    /// </summary>
    void Start()
    {
        lastShowAdTime = Time.time;
        tickTime = Time.time;
        time = 0;
        counter = 0;
    }

    void Update()
    {

    }

    private void FixedUpdate()
    {
        if (!agressiveAdIsEnabled) return;

        // Seconds since the last Reset, or since StartAgressive.
        time = Time.time - lastShowAdTime; // Время после последнего показа рекламы
        // Before the first TickCounter, lastTickTime is 0, so this equals total game time and the
        // 2 s tick rule cannot pass.
        tickTime = Time.time - lastTickTime; // Время между тиками

        //Показываем ивенты если экран рекламы слишком долгий
        if (adShowed)
        {
            // time restarts when ShowAd calls Reset just before showing, so these thresholds
            // measure how long since the ad was requested.
            if(time > 10 && !adExitCheck10)
            {
                adExitCheck10 = true;
                City2017Stats.SendNewEvent("No exit after Ad 10s");
                if (City2017ADS.adType == "FullScreenAd")
                {
                    City2017Stats.SendNewEvent("No exit after Ad 10s FullScreenAd");
                    City2017Stats.SendNewEvent("No exit after Ad 10s FullScreenAd - " + City2017ADS.adName);
                }
                if (City2017ADS.adType == "FullScreenRewardedAd")
                {
                    City2017Stats.SendNewEvent("No exit after Ad 10s FullScreenRewardedAd");
                    City2017Stats.SendNewEvent("No exit after Ad 10s FullScreenRewardedAd - " + City2017ADS.adName);
                }
            }
            if(time > 20 && !adExitCheck20)
            {
                adExitCheck20 = true;
                City2017Stats.SendNewEvent("No exit after Ad 20s");
                if (City2017ADS.adType == "FullScreenAd")
                {
                    City2017Stats.SendNewEvent("No exit after Ad 20s FullScreenAd");
                    City2017Stats.SendNewEvent("No exit after Ad 20s FullScreenAd - " + City2017ADS.adName);
                }
                if (City2017ADS.adType == "FullScreenRewardedAd")
                {
                    City2017Stats.SendNewEvent("No exit after Ad 20s FullScreenRewardedAd");
                    City2017Stats.SendNewEvent("No exit after Ad 20s FullScreenRewardedAd - " + City2017ADS.adName);
                }
            }
            if (time > 30 && !adExitCheck30)
            {
                adExitCheck30 = true;
                City2017Stats.SendNewEvent("No exit after Ad 30s");
                if (City2017ADS.adType == "FullScreenAd")
                {
                    City2017Stats.SendNewEvent("No exit after Ad 30s FullScreenAd");
                    City2017Stats.SendNewEvent("No exit after Ad 30s FullScreenAd - " + City2017ADS.adName);
                }
                if (City2017ADS.adType == "FullScreenRewardedAd")
                {
                    City2017Stats.SendNewEvent("No exit after Ad 30s FullScreenRewardedAd");
                    City2017Stats.SendNewEvent("No exit after Ad 30s FullScreenRewardedAd - " + City2017ADS.adName);
                }
            }
        }
        //Проверяем время и тики
        CheckAggressiveAd();
    }

    void CheckAggressiveAd() // Проверка каких-либо правил перед показом рекламы
    {
        // Остановить показ если HUD скрыт, машина заблокирована, машина не пуста или скорость слишком высокая
        if (!hud.activeSelf || City2017GameplayMenager.CarIsBlock() || !City2017GameplayMenager.CarIsEmpty() || City2017Car.GetSpeed() > 110f) return;

        //Если время больше минимального, тиков за это время больше минимального, и между тиками не стоит слишком долгое расстояние.
        // Если реклама не успевает показываться на слабом интернете - показать принудительно спустя время.
        // Если мало тиков и нет рекламы во время - показывает принудительно спустя время.
        if (time >= City2017RemoteSettings.AggressiveAdMinTime && counter >= City2017RemoteSettings.AggressiveAdTickCounter && tickTime <= 2f)
        {
            // With no ad available nothing is reset, so the same check repeats on the next step.
            if (City2017ADS.AdsIsAvailable())
            {
                ShowAd("AggressiveAd Tick");
            }
        }
        else if (time >= City2017RemoteSettings.AggressiveAdTime)
        {
            if (City2017ADS.AdsIsAvailable())
            {
                ShowAd("AggressiveAd Time");
            }
        }
    }

    /// <summary>
    /// Releases held controls first so that no input stays pressed while the ad covers the screen.
    /// </summary>
    void ShowAd(string adCodeName) // Показываем рекламу
    {
        // Отпускаем элементы управления при автоматическом показе
        speedAxisForward.Release();
        speedAxisBackward.Release();
        nitroButton.Release();
        breakButton.Release();
        // The steer axes may be unassigned and are checked first. The other four must be assigned.
        if (steerAxisLeft) steerAxisLeft.Release();
        if (steerAxisRight) steerAxisRight.Release();

        // Reset runs before the ad so time starts at 0 and the duration events count from this
        // show.
        Reset();
        City2017ADS.ShowFullScreenAd(adCodeName);
    }

    /// <summary>
    /// Each call adds one tick and restarts the 2 s tick window.
    /// </summary>
    public static void TickCounter(string screenName) // Если вызывается какое-либо окно - делаем запрос
    {
        Debug.Log("TickCounter");
        City2017Stats.SendNewEvent("TickCounter");
        City2017Stats.SendNewEvent("TickCounter - " + screenName);

        lastTickTime = Time.time; // Вермя последнего тика
        counter++; // Добавляем тик

        // Если по ремоут конфигу разрешен запрос рекламы на определённом окне - сбрасываем время и счетчик
        if (screenName == "Shop" && City2017RemoteSettings.AggressiveAdImportScreenCarBuy) // Перед покупкой машины
        {
            City2017Stats.SendNewEvent("TickCounter - ShowAggressive");
            City2017Stats.SendNewEvent("TickCounter - ShowAggressive - " + screenName);
            // Jumps straight to the threshold, so the tick rule can fire right after this screen
            // once the minimum time has passed.
            counter = City2017RemoteSettings.AggressiveAdTickCounter;
        }
        if (screenName == "Service" && City2017RemoteSettings.AggressiveAdImportScreenService) // Перед посещением сервиса
        {
            City2017Stats.SendNewEvent("TickCounter - ShowAggressive");
            City2017Stats.SendNewEvent("TickCounter - ShowAggressive - " + screenName);
            counter = City2017RemoteSettings.AggressiveAdTickCounter;
        }
        if (screenName == "Summary" && City2017RemoteSettings.AggressiveAdImportScreenSummary) // Перед сохранением перед окончании игры
        {
            City2017Stats.SendNewEvent("TickCounter - ShowAggressive");
            City2017Stats.SendNewEvent("TickCounter - ShowAggressive - " + screenName);
            counter = City2017RemoteSettings.AggressiveAdTickCounter;
        }
        if (screenName == "Fuel" && City2017RemoteSettings.AggressiveAdImportScreenFuel) // Перед покупкой бензина
        {
            City2017Stats.SendNewEvent("TickCounter - ShowAggressive");
            City2017Stats.SendNewEvent("TickCounter - ShowAggressive - " + screenName);
            counter = City2017RemoteSettings.AggressiveAdTickCounter;
        }
        if (screenName == "Assistance" && City2017RemoteSettings.AggressiveAdImportScreenAssistance) // Перед вызовом такси
        {
            City2017Stats.SendNewEvent("TickCounter - ShowAggressive");
            City2017Stats.SendNewEvent("TickCounter - ShowAggressive - " + screenName);
            counter = City2017RemoteSettings.AggressiveAdTickCounter;
        }
    }

    /// <summary>
    /// Restarts the ad interval and tick count, marks an ad as shown, and re-arms the 10, 20 and 30
    /// s events.
    /// </summary>
    public static void Reset() // Сброс
    {
        Debug.Log("City2017AdManager Reset");

        lastShowAdTime = Time.time;
        time = 0; // Время после последнего показа
        counter = 0; // Тики

        adShowed = true;

        adExitCheck10 = false; // Проверки на продолжительность рекламы
        adExitCheck20 = false; // Проверки на продолжительность рекламы
        adExitCheck30 = false; // Проверки на продолжительность рекламы
    }

    /// <summary>
    /// Enables the checks and restarts the interval. lastTickTime and the duration flags are left
    /// as they were.
    /// </summary>
    public static void StartAgressive() // Запуск агрессивной рекламы
    {
        Debug.Log("City2017AdManager StartAgressive");
        agressiveAdIsEnabled = true;

        lastShowAdTime = Time.time;
        tickTime = Time.time;
        time = 0;
        counter = 0;
    }
}
