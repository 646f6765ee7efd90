/*
 * Debug keyboard shortcuts and an inspector view of the fare. Each frame copies satisfaction and
 * client status from City2017Fare into serialized fields. Keys I, O and P set fuel to 100%, 5% and
 * 0%; J, K and L do the same for condition. F11 adds 1000 money and F7 erases saved preferences.
 */
using UnityEngine;

public class City2017Debug : MonoBehaviour
{
    [SerializeField] private float distance;
    [SerializeField] private float maxPrice;
    [SerializeField] private float maxTip;
    [SerializeField] private float price;
    [SerializeField] private float minPrice;
    [SerializeField] private float counterTime;
    [SerializeField] private float counterMaxTime;
    [SerializeField] private float satisfaction;
    [SerializeField] private ClientStatus satisfactionLevel;
    [SerializeField] private bool counterIsActive;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        satisfaction = City2017Fare.satisfaction;
        satisfactionLevel = City2017Fare.GetClientStatus();
        if (Input.GetKeyDown(KeyCode.I))
        {
            City2017CarSettings.SetFuelPercent(1f);
        }
        if (Input.GetKeyDown(KeyCode.O))
        {
            City2017CarSettings.SetFuelPercent(0.05f);
        }
        if (Input.GetKeyDown(KeyCode.P))
        {
            // Zero fuel makes City2017CarSettings clamp it to 1 and enter NoFuel on the next
            // running frame.
            City2017CarSettings.SetFuelPercent(0f);
        }

        if (Input.GetKeyDown(KeyCode.J))
        {
            City2017CarSettings.SetConditionPercent(1f);
        }
        if (Input.GetKeyDown(KeyCode.K))
        {
            City2017CarSettings.SetConditionPercent(0.05f);
        }
        if (Input.GetKeyDown(KeyCode.L))
        {
            City2017CarSettings.SetConditionPercent(0f);
        }

        if (Input.GetKeyDown(KeyCode.F11))
        {
            City2017DataStore.AddMoney(1000f);
        }

        if (Input.GetKeyDown(KeyCode.F7))
        {
            // In-memory values stay, and City2017CarSettings writes fuel, money and condition back
            // within 250 physics steps.
            PlayerPrefs.DeleteAll();
        }
    }


}
