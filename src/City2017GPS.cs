/*
 * Forwards a destination to, or clears, the route component among this object's children, through
 * a static instance set in Start, so neither call works before Start.
 */
using UnityEngine;

public class City2017GPS : MonoBehaviour
{
    private static City2017GPS INSTANCE;

    void Start()
    {
        INSTANCE = this;
    }

    void Update()
    {
        
    }

    public static void SetJourney(Vector3 targetPosition)
    {
        Debug.Log("SetJourney: " + targetPosition);
        INSTANCE.GetComponentInChildren<City2017GPSRoute>().SetTarget(targetPosition);
    }

    public static void DeactiveJourney()
    {
        INSTANCE.GetComponentInChildren<City2017GPSRoute>().Deactive();
    }
}
