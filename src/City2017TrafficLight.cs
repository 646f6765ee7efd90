/*
 * Runs a light cycle by switching invisible trigger cubes named TrafficLight Detector; a car
 * bumper that enters an active cube stops the car. DelayStart builds four of these cubes in two
 * pairs, takes over the modules of a parent light and disables it. FixedUpdate holds each phase
 * for 10 seconds and then shows yellow for 2 more. Change then swaps which pair is active and sets
 * the modules red or green. While anything is inside this object's own trigger, the phase does not
 * advance.
 */
using DG.Tweening;
using UnityEngine;

public class City2017TrafficLight : MonoBehaviour
{
	public GameObject light1;
	public GameObject light2;
	public GameObject light3;
	public GameObject light4;

	public City2017TrafficLightModule lightModule1;
	public City2017TrafficLightModule lightModule2;
	public City2017TrafficLightModule lightModule3;
	public City2017TrafficLightModule lightModule4;

	bool state = true;
	float timer;
	bool yellow;

	public int enterCounter = 0;

	void Start()
	{
		Destroy(GetComponent<MeshRenderer>());
		Destroy(GetComponent<MeshFilter>());
		DelayStart();
	}

	void DelayStart()
	{
		timer = Time.time;

		// A light nested under another light takes over that light's modules and disables its
		// script and mesh, so only the child runs the cycle.
		City2017TrafficLight parent = transform.parent ? transform.parent.GetComponent<City2017TrafficLight>() : null;

		if(parent)
		{
			lightModule1 = parent.lightModule1;
			lightModule2 = parent.lightModule2;
			lightModule3 = parent.lightModule3;
			lightModule4 = parent.lightModule4;

			parent.enabled = false;

			Destroy(parent.gameObject.GetComponent<MeshRenderer>());
			Destroy(parent.gameObject.GetComponent<MeshFilter>());
		}
		else
		{
			Debug.LogWarning("TrafficLight don't have parent: " + name);
		}

		float yAngle = transform.eulerAngles.y;

		transform.eulerAngles = Vector3.zero;

		GetComponent<Renderer>().enabled = false;

		// The ratios scale offsets by this object's size. With x scale 10, xRatio is 3, so
		// light3's local width is 1.5, which is 15 once scaled, and it sits at -1.25.
		float xRatio = 30 / transform.localScale.x;
		float yRatio = 30 / transform.localScale.y;
		float zRatio = 30 / transform.localScale.z;

		light1 = GameObject.CreatePrimitive(PrimitiveType.Cube);
		light1.transform.parent = transform;
		light1.transform.localScale = new Vector3(0.5f, 2.0f, 0.5f);
		light1.transform.localPosition = new Vector3(-0.25f, 1.0f, 0.5f + (0.25f * zRatio));
		light1.layer = 24;
		light1.GetComponent<Renderer>().enabled = false;
		light1.name = "TrafficLight Detector";

		light2 = GameObject.CreatePrimitive(PrimitiveType.Cube);
		light2.transform.parent = transform;
		light2.transform.localScale = new Vector3(0.5f, 2.0f, 0.5f);
		light2.transform.localPosition = new Vector3(0.25f, 1.0f, -0.5f - (0.25f * zRatio));
		light2.layer = 24;
		light2.GetComponent<Renderer>().enabled = false;
		light2.name = "TrafficLight Detector";

		light3 = GameObject.CreatePrimitive(PrimitiveType.Cube);
		light3.transform.parent = transform;
		light3.transform.localScale = new Vector3(0.5f * xRatio, 2.0f, 0.5f);
		light3.transform.localPosition = new Vector3(-0.5f - (0.25f * xRatio), 1.0f, -0.25f);
		light3.layer = 24;
		light3.GetComponent<Renderer>().enabled = false;
		light3.name = "TrafficLight Detector";

		light4 = GameObject.CreatePrimitive(PrimitiveType.Cube);
		light4.transform.parent = transform;
		light4.transform.localScale = new Vector3(0.5f * xRatio, 2.0f, 0.5f);
		light4.transform.localPosition = new Vector3(0.5f + (0.25f * xRatio), 1.0f, 0.25f);
		light4.layer = 24;
		light4.GetComponent<Renderer>().enabled = false;
		light4.name = "TrafficLight Detector";

		// Pair 3-4 starts inactive while pair 1-2 is active, which matches state being true. The
		// first Change reverses this.
		light3.SetActive(false);
		light4.SetActive(false);

		transform.eulerAngles = new Vector3(0, yAngle, 0);
	}

	void FixedUpdate()
	{
		// For example, a phase timed from second 5 turns yellow after second 15 and swaps after
		// second 17.
		if(yellow)
		{
			if(Time.time - timer > 2 && enterCounter == 0)
			{
				timer = Time.time;
				Change();
			}
		}
		else
		{
			if(Time.time - timer > 10 && enterCounter == 0)
			{
				timer = Time.time;
				ShowYellow();
			}
		}
	}

	void ShowYellow()
	{
		yellow = true;

		if(lightModule1) lightModule1.SetType(City2017TrafficLightModuleType.Yellow);
		if(lightModule2) lightModule2.SetType(City2017TrafficLightModuleType.Yellow);
		if(lightModule3) lightModule3.SetType(City2017TrafficLightModuleType.Yellow);
		if(lightModule4) lightModule4.SetType(City2017TrafficLightModuleType.Yellow);
	}

	void Change()
	{
		yellow = false;

		// Active detectors stop cars, so modules 1-2 (detectors 1-2) and 3-4 (detectors 3-4) are
		// red while their pair is active and green while the other pair is.
		state = !state;

		light1.SetActive(state);
		light2.SetActive(state);
		light3.SetActive(!state);
		light4.SetActive(!state);

		if(lightModule1)
		{
			if(!state)
			{
				lightModule1.SetType(City2017TrafficLightModuleType.Green);
			}
			else
			{
				lightModule1.SetType(City2017TrafficLightModuleType.Red);
			}
		}

		if(lightModule2)
		{
			if(!state)
			{
				lightModule2.SetType(City2017TrafficLightModuleType.Green);
			}
			else
			{
				lightModule2.SetType(City2017TrafficLightModuleType.Red);
			}
		}

		if(lightModule3)
		{
			if(state)
			{
				lightModule3.SetType(City2017TrafficLightModuleType.Green);
			}
			else
			{
				lightModule3.SetType(City2017TrafficLightModuleType.Red);
			}
		}

		if(lightModule4)
		{
			if(state)
			{
				lightModule4.SetType(City2017TrafficLightModuleType.Green);
			}
			else
			{
				lightModule4.SetType(City2017TrafficLightModuleType.Red);
			}
		}
	}

	/// <summary>
	/// Counts colliders inside this trigger, and any non-zero count holds the current phase.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		enterCounter++;
	}

	void OnTriggerExit(Collider other)
	{
		enterCounter--;

		// Clamped at zero, because a negative count would also fail the == 0 test and stall the
		// cycle.
		if(enterCounter < 0) enterCounter = 0;
	}
}
