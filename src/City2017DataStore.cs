/*
 * Keeps wallet, fuel and condition as statics backed by PlayerPrefs. LoadData reads them with
 * defaults 1000, 80 and 100, and raises fuel to at least 40 and condition to at least 33.1. Money
 * changes write the wallet at once, while SaveFuel and SaveCondition store the live values from
 * City2017CarSettings.
 */
using UnityEngine;

public class City2017DataStore : MonoBehaviour
{
    /// <summary>
    /// Static, so later LoadData calls, such as from a second City2017CarSettings, keep the first
    /// values.
    /// </summary>
    private static bool dataIsLoaded;

    //data value
    private static float WALLET;
    private static float FUEL;
    private static float CONDITION;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }



    public static void LoadData()
    {
        Debug.Log("City2017GameStore LoadData");
        if (dataIsLoaded) return;
        dataIsLoaded = true;
        WALLET = PlayerPrefs.GetFloat("Wallet_", 1000f);
        FUEL = PlayerPrefs.GetFloat("FUEL_", 80f);
        CONDITION = PlayerPrefs.GetFloat("CONDITION_", 100f);
        if (FUEL < 40f) FUEL = 40f;
        if (CONDITION < 33.1f) CONDITION = 33.1f;
    }

    //get data
    public static float GetWallet()
    {
        return WALLET;
    }

    public static float GetFuel()
    {
        return FUEL;
    }

    public static float GetCondition()
    {
        return CONDITION;
    }

    //set data
    public static void SaveMoney()
    {
        PlayerPrefs.SetFloat("Wallet_", WALLET);
    }

    public static void SaveFuel()
    {
        PlayerPrefs.SetFloat("FUEL_", City2017CarSettings.GetFuel());
    }

    public static void SaveCondition()
    {
        PlayerPrefs.SetFloat("CONDITION_", City2017CarSettings.GetCondition());
    }

    public static void AddMoney(float cash)
    {
        WALLET += cash;
        PlayerPrefs.SetFloat("Wallet_", WALLET);
    }

    public static void SpendMoney(float cash)
    {
        // No lower bound is applied here, so spending more than the balance leaves a negative
        // wallet.
        WALLET -= cash;
        PlayerPrefs.SetFloat("Wallet_", WALLET);
    }

    public static void ResetMoney()
    {
        WALLET = 0f;
        PlayerPrefs.SetFloat("Wallet_", WALLET);
    }
}
