/*
 * Coordinates the game's phases through static methods that reach a single instance: fares, client
 * pickup and drop-off, refueling, servicing and breakdowns. Each phase hides or shows the HUD,
 * switches the engine through City2017CarSettings and moves the 3D phone and clocks, and the
 * matching end call restores them. FixedUpdate watches the car status and opens the assistance
 * screen once the car has stalled. RefuelCar or RepairCar clears that state so it can trigger
 * again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class City2017GameCore : MonoBehaviour
{   
    [SerializeField] private City2017GUIController guiController = null;
    [SerializeField] private City2017GUI3D gui3D = null;
    [SerializeField] private GameObject hud = null;
    [SerializeField] private City2017Car car = null;
    private VehicleControl carVC;
    [SerializeField] private City2017FuelPump activeFuelPump = null;
    [SerializeField] private City2017ClientMenager clientMenager = null;
    private static City2017GameCore INSTANCE;
    private static City2017Service serviceObject;
    /// <summary>
    /// Set once the assistance screen has been shown for a stall, so it is not shown again until a
    /// refuel or repair resets it.
    /// </summary>
    private bool carIsStop;
    /// <summary>
    /// Counts qualifying physics steps toward the stall threshold of 10.
    /// </summary>
    private int carStopCount;

    void Start()
    {
        // Only the first instance is kept. A later one logs an error but still loads data and
        // looks up its own vehicle control.
        if(!INSTANCE)
        {
            INSTANCE = this;
        }
        else
        {
            Debug.LogError("City2017GameCore INSTANCE ERROR!");
        }
        City2017DataStore.LoadData();
        carVC = car.GetComponent<VehicleControl>();
    }
    
    public static void CarOnTarget()
    {
        INSTANCE.ClientOnTarget();
    }

    public void StartGame()
    {
        hud.SetActive(true);
    }

    public static void ClientInCar()
    {
        INSTANCE.car.GetComponentInChildren<City2017CarLights>(true).TopLightOff();
        INSTANCE.car.GetComponentInChildren<City2017CarLights>(true).BrakeOFF();
        INSTANCE.car.GetComponentInChildren<City2017CarLights>(true).BackOFF();
        City2017Fare.StartCounter();
    }

    private void ClientOnTarget()
    {
        // Blocks the car and stops the fare counter while the summary is shown. ClientComplete
        // undoes the block, HUD and camera changes.
        City2017GameplayMenager.BlockCar();
        City2017CameraMenager.StartClientAnimation();
        car.GetComponentInChildren<City2017CarLights>(true).TopLightOn();
        car.GetComponentInChildren<City2017CarLights>(true).BrakeOFF();
        car.GetComponentInChildren<City2017CarLights>(true).BackOFF();
        City2017Fare.StopCounter();
        guiController.ShowSummary(true);
        hud.SetActive(false);
    }

    public void ClientComplete()
    {
        hud.SetActive(true);
        City2017GameplayMenager.UnlockCar();
        City2017GameplayMenager.UnblockCar();
        City2017CameraMenager.EndClientAnimation();
        guiController.HideSummary();
        City2017CarSettings.SetCarStatus(CarStatus.Run);
    }

    public static void StartCarRefueling(City2017FuelPump fuelPump)
    {
        INSTANCE.activeFuelPump = fuelPump;
        INSTANCE.hud.SetActive(false);
        City2017CarSettings.OffEngine();
        INSTANCE.guiController.ShowFuel(false);
    }

    public static void StartRefuelingPump()
    {
        // Ends refueling on the pump stored by StartCarRefueling, so that call must come first.
        INSTANCE.activeFuelPump.EndRefueling();
        INSTANCE.gui3D.ShowPhone();
    }

    public static void EndCarRefueling()
    {
        INSTANCE.hud.SetActive(true);
        City2017CarSettings.OnEngine();
    }

    public static void StartCarService(City2017Service service)
    {
        serviceObject = service;
        INSTANCE.hud.SetActive(false);
        City2017CarSettings.OffEngine();
        INSTANCE.gui3D.HidePhone();
        INSTANCE.gui3D.HideClocks();
        INSTANCE.guiController.ShowService(true);
    }

    public static void EndCarService()
    {
        INSTANCE.hud.SetActive(true);
        City2017CarSettings.OnEngine();
        INSTANCE.gui3D.ShowPhone();
        INSTANCE.gui3D.ShowClocks();
    }

    public static void StartRepairCar()
    {
        // Uses the service stored by StartCarService, which must have run first.
        serviceObject.StartRepair();
    }

    public static void StartHome()
    {
        INSTANCE.hud.SetActive(false);
        City2017CarSettings.OffEngine();
        INSTANCE.gui3D.HidePhone();
        INSTANCE.gui3D.HideClocks();
    }

    public static void StartFare(Vector3 targetPosition)
    {
        Debug.Log("StartFare targetPosition: " + targetPosition);
        City2017GPS.SetJourney(targetPosition);
        // Order matters here. SetJourney moves the route target before GetDistance measures from
        // the car to it, and the fare distance is set before the maximum time is read.
        City2017Fare.SetDistance(City2017GPSRoute.GetDistance());
        INSTANCE.guiController.StartFare(City2017Fare.GetMaxTime(), 100f, 10f);
    }

    private void FixedUpdate()
    {
        if(City2017CarSettings.GetCarStatus() == CarStatus.NoFuel || City2017CarSettings.GetCarStatus() == CarStatus.Broken || City2017CarSettings.GetCarStatus() == CarStatus.Water)
        {
            if(carIsStop == false)
            {
                float speed = carVC.GetSpeed();
                // A car slower than 0.5, or any car in Water status whatever its speed, counts one
                // step. After 10 such steps, about 0.2 s at the default 0.02 s fixed step, the
                // phone and clocks hide and assistance opens. The steps need not be consecutive,
                // because the count is not reset when the car moves again.
                if(speed < 0.5f || City2017CarSettings.GetCarStatus() == CarStatus.Water)
                {
                    carStopCount++;
                    if(carStopCount == 10)
                    {
                        carIsStop = true;
                        carStopCount = 0;
                        gui3D.HideClocks();
                        gui3D.HidePhone();
                        guiController.ShowAssistance();
                    }
                }
            }
        }
    }

    public static void NoFuel()
    {
        INSTANCE.hud.SetActive(false);
        City2017CarSettings.OffEngine();
    }

    public static void RefuelCar(bool free = false)
    {
        City2017CarSettings.SetCarStatus(CarStatus.Run);
        City2017CarSettings.SetFuelPercent(1f);
        // A free refuel skips the 1000 charge. Either way the status returns to Run, fuel returns
        // to full and the stall tracking is cleared.
        if(!free)
        {
            City2017DataStore.SpendMoney(1000);
        }
        INSTANCE.hud.SetActive(true);
        City2017CarSettings.OnEngine();
        INSTANCE.carIsStop = false;
        INSTANCE.carStopCount = 0;
        INSTANCE.gui3D.ShowClocks();
        INSTANCE.gui3D.ShowPhone();
    }

    public static void RepairCar(bool free = false)
    {
        // Mirrors RefuelCar, but restores condition instead of fuel.
        City2017CarSettings.SetCarStatus(CarStatus.Run);
        City2017CarSettings.SetConditionPercent(1f);
        if(!free)
        {
            City2017DataStore.SpendMoney(1000);
        }
        INSTANCE.hud.SetActive(true);
        City2017CarSettings.OnEngine();
        INSTANCE.carIsStop = false;
        INSTANCE.carStopCount = 0;
        INSTANCE.gui3D.ShowClocks();
        INSTANCE.gui3D.ShowPhone();
    }

    public static void CarDestroyed()
    {
        INSTANCE.hud.SetActive(false);
        City2017CarSettings.OffEngine();
    }

    public static void ClientFail(City2017FailType type)
    {
        Debug.Log("ClientFail");
        City2017Fare.StopCounter();
        INSTANCE.guiController.HideSummary();
        INSTANCE.clientMenager.ClientFail();
        // Unlocking the car also ends the GPS journey and shows the spots again, before the fail
        // ticket appears.
        City2017GameplayMenager.UnlockCar();

        INSTANCE.guiController.ShowFailTicket(type);
    }

    public static void Show3dPhone()
    {
        INSTANCE.gui3D.ShowPhone();
    }

    public static void Hide3dPhone()
    {
        INSTANCE.gui3D.HidePhone();
    }
}
