/*
 * Keeps two static car flags: whether the car is empty and whether it is blocked. Locking hides
 * the spots, and unlocking shows them again and ends the GPS journey. LockCar, UnlockCar and
 * GivePunishment reach the serialized spots and hud through the instance set in Start, so they
 * need that Start to have run.
 */
using UnityEngine;

public class City2017GameplayMenager : MonoBehaviour
{
    /// <summary>
    /// Starts true, so the car counts as empty until LockCar runs.
    /// </summary>
    private static bool carIsEmpty = true;
    public static bool carIsBlock;
    [SerializeField] private GameObject startShoulder = null;
    private City2017ClientMenager clientMenager;
    private City2017ShoulderNPCManager shoulderManager;
    [SerializeField] private City2017GUIHUD hud = null;
    [SerializeField] private City2017Spots spots = null;

    private static City2017GameplayMenager INSTANCE;

    void Start()
    {
        if(!INSTANCE)
        {
            INSTANCE = this;
        }
        else
        {
            Debug.LogError("City2017GameplayMenager INSTANCE ERROR!");
        }

        clientMenager = GetComponent(typeof(City2017ClientMenager)) as City2017ClientMenager;
        shoulderManager = GetComponent(typeof(City2017ShoulderNPCManager)) as City2017ShoulderNPCManager;
        CreateTutorialClient();
    }

    void Update()
    {
        
    }

    private void InitGame()
    {
    }

    private void CreateTutorialClient()
    {
    }

    /// <summary>
    /// Returns the empty flag, the same value as CarIsEmpty.
    /// </summary>
    public static bool GetCarStatus()
    {
        return carIsEmpty;
    }

    public static void LockCar()
    {
        carIsEmpty = false;
        INSTANCE.spots.HideSpots();
    }

    public static void UnlockCar()
    {
        carIsEmpty = true;
        City2017GPS.DeactiveJourney();
        INSTANCE.spots.ShowSpots();
    }

    public static void BlockCar()
    {
        carIsBlock = true;
    }

    public static void UnblockCar()
    {
        carIsBlock = false;
    }

    public static bool CarIsBlock()
    {
        return carIsBlock;
    }

    public static bool CarIsEmpty()
    {
        return carIsEmpty;
    }

    public static void GivePunishment(float value, string text)
    {
        INSTANCE.hud.ShowTicket(value, text);
        // Shows the ticket with its value and text on the HUD, then spends that same amount of
        // money.
        City2017DataStore.SpendMoney(value);
    }
}
