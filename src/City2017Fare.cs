/*
 * Static ride state for one passenger trip. SetDistance sets the time limit and maximum tip. While
 * the counter is active and the car runs, Update advances time and price, decays the tip and
 * reports a time failure at the limit. FixedUpdate grades satisfaction from the fraction of time
 * left, and the getters floor the payouts.
 */
using UnityEngine;

public class City2017Fare : MonoBehaviour
{
    private static float distance;
    private static float maxPrice;
    private static float maxTip;
    private static float tip;
    private static float minPrice = 5f;
    private static float price;
    private static float counterTime;
    private static float counterMaxTime;
    public static float satisfaction = 100f;
    private static ClientStatus satisfactionLevel;
    private static float kmPrice = 100f;
    private static float kmBonusPrice = 50f;
    private static bool counterIsActive;

    // Start is called before the first frame update
    void Start()
    {
    }

    public static void SetDistance(float rideDistance)
    {
        Debug.Log("SetDistance " + rideDistance);
        distance = rideDistance;
        // For example, a 900 m ride gets 900 / 18 × 3 = 150 s and a maximum tip of 0.9 × 50 = 45.
        counterMaxTime = distance / 18f * 3f;
        maxPrice = 100f;
        maxTip = (distance / 1000) * kmBonusPrice;
        tip = maxTip;
    }

    // Update is called once per frame
    void Update()
    {

        if (counterIsActive && City2017CarSettings.GetCarStatus() == CarStatus.Run)
        {
            counterTime += Time.deltaTime;
            // Price grows by one per counted second, so a 40 s ride pays 40, while GetPrice
            // returns at least 5.
            price += Time.deltaTime;

            float elapsed = counterTime;
            if (elapsed < 0f) elapsed = 0f;
            // The tip falls linearly to zero at half the limit; with maxTip 45 and limit 150,
            // elapsed 30 gives 45 × (1 − 30/75) = 27. Negative counter time after Reset keeps the
            // full tip.
            tip = maxTip * (1 - elapsed / (counterMaxTime / 2));
            if (tip < 0f) tip = 0f;

            if (GetCounterTime() >= GetCounterMaxTime())
            {
                // This fires on every frame the condition holds, until the counter is stopped or
                // reset.
                City2017GameCore.ClientFail(City2017FailType.Time);
            }
        }
    }

    private void FixedUpdate()
    {
        // A fraction of 0.6 gives Happy, 0.4 gives Normal and 0.2 gives Angry; after Reset the
        // counter is negative and the fraction exceeds 1.
        float timeLeftFraction = 1 - GetCounterTime() / GetCounterMaxTime();
        if (timeLeftFraction >= 0.5f) satisfactionLevel = ClientStatus.Happy;
        if (timeLeftFraction < 0.5f) satisfactionLevel = ClientStatus.Normal;
        if (timeLeftFraction < 0.25f) satisfactionLevel = ClientStatus.Angry;
    }

    public static float GetMaxTime()
    {
        return counterMaxTime;
    }

    public static float GetPrice()
    {
        if (price < minPrice) return minPrice;
        return Mathf.Floor(price);
    }

    public static float GetTip()
    {
        // Happy means at least half the time is left, which is also when the tip is still above
        // zero.
        if (satisfactionLevel != ClientStatus.Happy) return 0f;
        return Mathf.Floor(tip);
    }

    public static float GetTimeBonus()
    {
        // For example, a limit of 150 and counter 60 give floor(75 × 0.6) = 45.
        return Mathf.Floor(counterMaxTime * 0.5f * (1f - counterTime / counterMaxTime));
    }

    public static void Reset()
    {
        price = 0f;
        // Starting at -2 means the limit is reached two counted seconds after counterMaxTime.
        counterTime = -2f;
        satisfactionLevel = ClientStatus.Happy;
    }

    public static void SetTime(float maxTime)
    {
        counterMaxTime = maxTime;
    }

    public static void StartCounter()
    {
        counterIsActive = true;
    }

    public static void StopCounter()
    {
        counterIsActive = false;
    }
    
    public static float GetCounterTime()
    {
        return counterTime;
    }

    public static float GetCounterMaxTime()
    {
        return counterMaxTime;
    }

    public static ClientStatus GetClientStatus()
    {
        return satisfactionLevel;
    }

    public static void CollisionPenelity(CollisionPenelityType type)
    {
        // Penalties apply only up to 65% of the limit, adding 10%, 5% or 2.5% of it; for example,
        // with limit 150, a Big penalty adds 15 and the total is capped at 150.
        if (counterTime <= counterMaxTime * 0.65f)
        {
            if (type == CollisionPenelityType.Big)
            {
                counterTime += counterMaxTime * 0.1f;
            } else if (type == CollisionPenelityType.Normal)
            {
                counterTime += counterMaxTime * 0.05f;
            } else if (type == CollisionPenelityType.Small)
            {
                counterTime += counterMaxTime * 0.025f;
            }
            if (counterTime >= counterMaxTime) counterTime = counterMaxTime;
        }
    }
}
