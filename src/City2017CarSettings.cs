/*
 * Holds the car's fuel, condition, speed limit, engine state and run status, mostly behind static
 * methods that forward to one stored instance. Start loads saved fuel and condition through
 * City2017DataStore and applies the speed limit to VehicleControl. Every 250 physics steps,
 * FixedUpdate writes fuel, money and condition back. Update burns fuel only while the engine is On
 * and carStatus is Run. When fuel or condition runs out, it switches the status to NoFuel or
 * Broken and notifies City2017GameCore; CarInWater uses the same destroy notification.
 */
using UnityEngine;

public class City2017CarSettings : MonoBehaviour
{
    [SerializeField] private GameObject car;
    [SerializeField] private float fuel;
    [SerializeField] private float condition;
    [SerializeField] private float maxFuel;
    [SerializeField] private float maxCondition;
    [SerializeField] private float maxSpeed;
    [SerializeField] private float speedLimit;
    [SerializeField] private bool speedLimitIsActive;
    [SerializeField] private VehicleControl carControl;
    [SerializeField] private float fuelConsumption;
    [SerializeField] private float nitroFuelConsumption;
    [SerializeField] public static CarEngineStatus engineStatus;
    /// <summary>
    /// Starts as Pause, so no fuel is used until another caller sets the status to Run.
    /// </summary>
    private static CarStatus carStatus = CarStatus.Pause;
    /// <summary>
    /// Read by City2017CarRespawn.Respawn, where Pause blocks respawning.
    /// </summary>
    public static CarStatus carSpotStatus;
    /// <summary>
    /// Chooses which remote consumption rate Update subtracts.
    /// </summary>
    private static bool nitroIsOn;

    /// <summary>
    /// The first instance to start wins; a later one logs an error but still loads values into its
    /// own fields.
    /// </summary>
    private static City2017CarSettings INSTANCE;
    private int saveStepCounter;

    // Start is called before the first frame update
    void Start()
    {
        //singleton variable
        if (!INSTANCE)
        {
            INSTANCE = this;
        }
        else
        {
            Debug.LogError("City2017CarSettings INSTANCE ERROR!");
        }
        // LoadData fills the values the getters below return, and it has already raised fuel to at
        // least 40 and condition to at least 33.1.
        City2017DataStore.LoadData();
        fuel = City2017DataStore.GetFuel();
        // These limits override the inspector values; with maxFuel 80, a loaded fuel of 40 gives
        // FuelPercent 0.5.
        maxFuel = 80f;
        condition = City2017DataStore.GetCondition();
        maxCondition = 100f;
        maxSpeed = City2017Settings.SPEED_MAX;
        speedLimit = City2017Settings.SPEED_LIMIT;
        speedLimitIsActive = true;

        //set car speed
        carControl.carSetting.LimitTargetForwardSpeed = speedLimit;
        carControl.carSetting.LimitForwardSpeed = speedLimit;
    }

    private void FixedUpdate()
    {
        saveStepCounter++;
        // At Unity's default 0.02 s fixed timestep, 250 steps is a save every 5 seconds.
        if (saveStepCounter == 250)
        {
            saveStepCounter = 0;
            City2017DataStore.SaveFuel();
            City2017DataStore.SaveMoney();
            City2017DataStore.SaveCondition();
        }
    }


    private void Update()
    {
        if (engineStatus == CarEngineStatus.On && carStatus == CarStatus.Run)
        {
            if (nitroIsOn)
            {
                // Rates are per thousand per second of frame time; for example, a rate of 50 burns
                // 50 / 1000 = 0.05 fuel each second.
                fuel -= City2017RemoteSettings.NitroFuelConsumption / 1000 * Time.deltaTime;
            } else
            {
                fuel -= City2017RemoteSettings.FuelConsumption / 1000 * Time.deltaTime;
            }
            // Fuel is held at 1 rather than 0 when it runs out. The status changes to NoFuel, so
            // this branch fires once until the status is set back to Run.
            if (fuel < 1f && carStatus != CarStatus.NoFuel)
            {
                fuel = 1f;
                carStatus = CarStatus.NoFuel;
                City2017GameCore.NoFuel();
            }
            else if (condition <= 0f && carStatus != CarStatus.Broken)
            {
                condition = 0f;
                carStatus = CarStatus.Broken;
                City2017GameCore.CarDestroyed();
            }
        }

    }

    public static void CarInWater()
    {
        // Repeat calls while already in Water do nothing, so CarDestroyed is sent once.
        if (carStatus != CarStatus.Water)
        {
            INSTANCE.condition = 0f;
            carStatus = CarStatus.Water;
            City2017GameCore.CarDestroyed();
        }
    }

    public static float FuelPercent()
    {
        return INSTANCE.fuel / INSTANCE.maxFuel;
    }

    public static void SetFuelPercent(float percent)
    {
        INSTANCE.fuel = INSTANCE.maxFuel * percent;
        // The result is capped at maxFuel but has no floor: 1.2 gives 96, which is capped to 80,
        // and 0 gives 0, which Update then lifts to 1 with NoFuel on the next running frame.
        if (INSTANCE.fuel > INSTANCE.maxFuel) INSTANCE.fuel = INSTANCE.maxFuel;
    }

    public static float GetFuel()
    {
        return INSTANCE.fuel;
    }

    public static float GetMaxFuel()
    {
        return INSTANCE.maxFuel;
    }

    public static void SetConditionPercent(float percent)
    {
        // This is unclamped; 0 gives condition 0, which Update turns into Broken on the next
        // running frame.
        INSTANCE.condition = INSTANCE.maxCondition * percent;
    }

    public static void AddConditionPercent(float percent)
    {
        float newCondition = GetCondition();
        // The result is clamped to the range 0 to maxCondition; for example, 90 plus 0.2 of 100
        // gives 110, which is stored as 100.
        newCondition += INSTANCE.maxCondition * percent;
        if (newCondition > INSTANCE.maxCondition) newCondition = INSTANCE.maxCondition;
        if (newCondition < 0f) newCondition = 0f;
        INSTANCE.condition = newCondition;
    }

    public static void SetCondition(float value)
    {
        INSTANCE.condition = value;
        if (INSTANCE.condition < 0f) INSTANCE.condition = 0f;
        if (INSTANCE.condition > INSTANCE.maxCondition) INSTANCE.condition = INSTANCE.maxCondition;
    }

    public static float GetCondition()
    {
        return INSTANCE.condition;
    }

    public static float GetMaxCondition()
    {
        return INSTANCE.maxCondition;
    }

    public static float ConditionPercent()
    {
        return INSTANCE.condition / INSTANCE.maxCondition;
    }

    public static bool IsSpeedLimit()
    {
        return INSTANCE.speedLimitIsActive;
    }

    public static void ChangeSpeedLimit()
    {
        // The toggle switches only the target speed between speedLimit and maxSpeed.
        INSTANCE.speedLimitIsActive = !INSTANCE.speedLimitIsActive;
        if (IsSpeedLimit())
        {
            INSTANCE.carControl.carSetting.LimitTargetForwardSpeed = INSTANCE.speedLimit;
        } else
        {
            INSTANCE.carControl.carSetting.LimitTargetForwardSpeed = INSTANCE.maxSpeed;
        }
    }

    public static void OnEngine()
    {
        engineStatus = CarEngineStatus.On;
    }

    public static void OffEngine()
    {
        engineStatus = CarEngineStatus.Off;
    }

    public static void BrokenEngine()
    {
        engineStatus = CarEngineStatus.Broken;
    }

    public static CarEngineStatus GetEngineStatus()
    {
        return engineStatus;
    }

    public static void SetCarStatus(CarStatus status)
    {
        // The only route back to Run, since Update and CarInWater set only NoFuel, Broken or
        // Water.
        carStatus = status;
    }

    public static void TurnOnNitro()
    {
        nitroIsOn = true;
    }

    public static void TurnOffNitro()
    {
        nitroIsOn = false;
    }

    public static CarStatus GetCarStatus()
    {
        return carStatus;
    }

    public static void SetCarSpotStatus(CarStatus status)
    {
        carSpotStatus = status;
    }
}
