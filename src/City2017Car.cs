/*
 * Publishes the player car's speed, fuel and condition through static getters, copying speed from
 * the attached VehicleControl every frame.
 */
using UnityEngine;

public class City2017Car : MonoBehaviour
{

	private static float speed;
	private static float fuel;
	private static float condition;
	private static float maxSpeed;
	private static float maxFuel;
	private static float maxCondition;
	private static float minSpeed;
	private static float minFuel;
	private static float minCondition;
	private static VehicleControl vehicle;

	void Start()
	{
		vehicle = GetComponent<VehicleControl>();
		// Nothing in this class changes fuel or condition afterwards, so after Start both getters
		// return 1.
		fuel = 1f;
		condition = 1f;
	}

	void Update()
	{
		speed = vehicle.GetSpeed();
	}

	public static float GetSpeed()
	{
		return speed;
	}

	public static float GetFuel()
	{
		return fuel;
	}

	public static float GetCondition()
	{
		return condition;
	}
}
