/*
 * Tells the parent car when something enters or leaves the space ahead of it, so that it brakes
 * and then resumes. Entering a light's detector also starts a watch that is checked every physics
 * step. The light switches detectors off rather than moving them away, so the watch releases the
 * car when its detector goes inactive.
 */
using UnityEngine;

public class City2017TrafficCarFrontBumber : MonoBehaviour
{
	City2017TrafficCarL car;

	void Start()
	{
		car = GetComponentInParent<City2017TrafficCarL>();	
	}

	void Update()
	{
		
	}

	bool waitingForLight = false;
	GameObject lightObject;

	void FixedUpdate()
	{
		if(waitingForLight)
		{
			if(!lightObject.activeInHierarchy)
			{
				waitingForLight = false;
				// The exit handler never reads its argument, so null is passed here.
				car.OnFrontBumperTriggerExit(null);
				lightObject = null;
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		Debug.Log("Bumper Enter " + other.name);

		// Colliders named TrafficLight neither stop the car nor start a watch.
		if(other.name == "TrafficLight")
		{
			return;
		}

		if(other.name == "TrafficLight Detector")
		{
			waitingForLight = true;
			lightObject = other.gameObject;
		}
		
		car.OnFrontBumperTriggerEnter(other);
	}

	void OnTriggerExit(Collider other)
	{
		Debug.Log("Bumper Exit " + other.name);
		// Driven out of the light's detector, the car no longer waits for it.
		if(other.gameObject == lightObject)
		{
			waitingForLight = false;
			lightObject = null;
		}
		car.OnFrontBumperTriggerExit(other);
	}
}
