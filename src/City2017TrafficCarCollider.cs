/*
 * Relays trigger contacts on the car to its parent car script, which switches the car into its
 * wrecked state.
 */
using UnityEngine;

public class City2017TrafficCarCollider : MonoBehaviour
{
	City2017TrafficCarL car;

	void Start()
	{
		car = GetComponentInParent<City2017TrafficCarL>();	
	}

	void Update()
	{
		
	}

	void OnTriggerEnter(Collider other)
	{
		Debug.Log("City2017TrafficCarCollider Enter " + other.name);

		// Contacts named Body Collider or Front Bumper are ignored, and any other name wrecks the
		// car.
		if(other.name != "Body Collider" && other.name != "Front Bumper")
		{
			car.CarCollision();
		}
	}

	void OnTriggerExit(Collider other)
	{
		Debug.Log("City2017TrafficCarCollider Exit " + other.name);
	}
}
