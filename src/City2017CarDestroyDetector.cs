/*
 * Converts a collision's relative speed into condition damage and a fare penalty, using fractions
 * of the car's maximum condition read from remote settings.
 */
using UnityEngine;
using DG.Tweening;

public class City2017CarDestroyDetector : MonoBehaviour {

    private static City2017CarDestroyDetector INSTANCE;

    void Start () {
        INSTANCE = this;
    }
	
	void Update () {
		
	}

    public static void Collision(float power)
    {
        Debug.Log("City2017CarDestroyDetector Collision Power: " + power);
        float carDestroyMin = City2017CarSettings.GetMaxCondition() * City2017RemoteSettings.CarDestroyMin;
        float carDestroyMid = City2017CarSettings.GetMaxCondition() * City2017RemoteSettings.CarDestroyMid;
        float carDestroyMax = City2017CarSettings.GetMaxCondition() * City2017RemoteSettings.CarDestroyMax;
        float damage = carDestroyMin;
        // Tiers: power up to 25 gives the minimum, above 25 the middle, and above 55 the maximum.
        // For example, with maximum condition 100 and CarDestroyMid 0.1, a power of 40 removes 10.
        if (power > 25f)
        {
            damage = carDestroyMid;
        }
        if (power > 55f)
        {
            damage = carDestroyMax;
        }
        City2017CarSettings.SetCondition(City2017CarSettings.GetCondition() - damage);
        // The penalty size is found by matching the damage back to the tiers, so if two tiers are
        // equal, the earlier branch wins.
        if (damage == carDestroyMin)
        {
            City2017Fare.CollisionPenelity(CollisionPenelityType.Small);
        }
        else if (damage == carDestroyMid)
        {
            City2017Fare.CollisionPenelity(CollisionPenelityType.Normal);
        }
        else if (damage == carDestroyMax)
        {
            City2017Fare.CollisionPenelity(CollisionPenelityType.Big);
        }
    }
}
