/*
 * Shows each car lamp through a pair of objects, one for on and one for off. SetLightType stores a
 * mode and lights the tail lamps only for Break. SetDirect stores a turn side. Every 20 physics
 * steps, Destroy mode toggles all four lamp pairs; otherwise a Right or Left side toggles that
 * side's front and tail pair.
 */
using UnityEngine;

/// <summary>
/// In SetLightType, Break lights the tail lamps, and Destroy also makes all lamps blink.
/// </summary>
public enum City2017TrafficCarLightsType
{	
	Normal,
	Break,
	Destroy,
	None
}

public enum City2017TrafficCarLightsDirectionType
{	
	Backward,
	Forward,
	Right,
	Left,
	None
}

public class City2017TrafficCarLights : MonoBehaviour
{
	public GameObject frontLeftLightOn;
	public GameObject frontLeftLightOff;
	public GameObject frontRightLightOn;
	public GameObject frontRightLightOff;
	public GameObject backLeftLightOn;
	public GameObject backLeftLightOff;
	public GameObject backRightLightOn;
	public GameObject backRightLightOff;

	City2017TrafficCarLightsType lightType;
	City2017TrafficCarLightsDirectionType directType;

	/// <summary>
	/// All lamps start off: each on object is hidden and each off object is shown.
	/// </summary>
	void Start()
	{
		backRightLightOn.SetActive(false);
		backRightLightOff.SetActive(true);
		frontRightLightOn.SetActive(false);
		frontRightLightOff.SetActive(true);
		backLeftLightOn.SetActive(false);
		backLeftLightOff.SetActive(true);
		frontLeftLightOn.SetActive(false);
		frontLeftLightOff.SetActive(true);
	}

	void Update()
	{
		
	}

	int blinkCounter = 0;

	void FixedUpdate()
	{
		// At Unity's default fixed step of 0.02 s, 20 steps give one toggle every 0.4 s.
		blinkCounter++;

		if(blinkCounter == 20)
		{
			blinkCounter = 0;

			// Destroy takes priority over any turn side.
			if(lightType == City2017TrafficCarLightsType.Destroy)
			{
				// Each object flips from its own current state, so a pair stays opposite only if
				// it started opposite.
				backRightLightOn.SetActive(!backRightLightOn.activeInHierarchy);
				backRightLightOff.SetActive(!backRightLightOff.activeInHierarchy);
				frontRightLightOn.SetActive(!frontRightLightOn.activeInHierarchy);
				frontRightLightOff.SetActive(!frontRightLightOff.activeInHierarchy);
				backLeftLightOn.SetActive(!backLeftLightOn.activeInHierarchy);
				backLeftLightOff.SetActive(!backLeftLightOff.activeInHierarchy);
				frontLeftLightOn.SetActive(!frontLeftLightOn.activeInHierarchy);
				frontLeftLightOff.SetActive(!frontLeftLightOff.activeInHierarchy);

			}
			else if(directType == City2017TrafficCarLightsDirectionType.Right)
			{
				backRightLightOn.SetActive(!backRightLightOn.activeInHierarchy);
				backRightLightOff.SetActive(!backRightLightOff.activeInHierarchy);
				frontRightLightOn.SetActive(!frontRightLightOn.activeInHierarchy);
				frontRightLightOff.SetActive(!frontRightLightOff.activeInHierarchy);

			}
			else if(directType == City2017TrafficCarLightsDirectionType.Left)
			{
				backLeftLightOn.SetActive(!backLeftLightOn.activeInHierarchy);
				backLeftLightOff.SetActive(!backLeftLightOff.activeInHierarchy);
				frontLeftLightOn.SetActive(!frontLeftLightOn.activeInHierarchy);
				frontLeftLightOff.SetActive(!frontLeftLightOff.activeInHierarchy);
			}
		}
	}

	public void SetDirect(City2017TrafficCarLightsDirectionType type)
	{
		directType = type;
	}

	public void SetLightType(City2017TrafficCarLightsType type)
	{
		lightType = type;

		// Every mode except Break, including Destroy, turns the tail lamps off, and blinking then
		// starts from that state.
		if(type == City2017TrafficCarLightsType.Break)
		{
			backLeftLightOn.SetActive(true);
			backRightLightOn.SetActive(true);

			backLeftLightOff.SetActive(false);
			backRightLightOff.SetActive(false);
		}
		else
		{
			backLeftLightOn.SetActive(false);
			backRightLightOn.SetActive(false);

			backLeftLightOff.SetActive(true);
			backRightLightOff.SetActive(true);
		}
	}

	/// <summary>
	/// Fills all eight fields from fixed child paths under Car Body/Lights. Transform.Find returns
	/// null for a missing path, so each path must exist.
	/// </summary>
	public void FindLights()
	{
		frontLeftLightOn = transform.Find("Car Body/Lights/light_front_left_ind").gameObject;
		frontLeftLightOff = transform.Find("Car Body/Lights/light_front_left_off").gameObject;
		frontRightLightOn = transform.Find("Car Body/Lights/light_front_right_ind").gameObject;
		frontRightLightOff = transform.Find("Car Body/Lights/light_front_right_off").gameObject;
		backLeftLightOn = transform.Find("Car Body/Lights/light_tail_left_ind").gameObject;
		backLeftLightOff = transform.Find("Car Body/Lights/light_tail_left_off").gameObject;
		backRightLightOn = transform.Find("Car Body/Lights/light_tail_right_ind").gameObject;
		backRightLightOff = transform.Find("Car Body/Lights/light_tail_right_off").gameObject;
	}
}
