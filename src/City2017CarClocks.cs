/*
 * Drives the dashboard gauges on each physics step. The speed, condition and fuel needles are
 * rotated about the Y axis from the current car values, and two warning LEDs blink once fuel or
 * condition falls below a third. Blinking shifts the LED materials' texture offset between off,
 * yellow and red cells and toggles the indicator objects. A one-shot info sound marks the moment
 * fuel first drops below a third.
 */
using UnityEngine;
using DG.Tweening;

public class City2017CarClocks : MonoBehaviour
{

	[SerializeField]
	private float speed;
	[SerializeField]
	private float condition;
	[SerializeField]
	private float fuel;
	[SerializeField]
	private GameObject speedHand;
	[SerializeField]
	private GameObject conditionHand;
	[SerializeField]
	private GameObject fuelHand;
	[SerializeField]
	private Material conditionLed;
	[SerializeField]
	private Material fuelLed;
	[SerializeField]
	private GameObject conditionIndicator;
	[SerializeField]
	private GameObject fuelLedIndicator;
	private bool fuelLedOn;
	private bool conditionLedOn;
	private int fuelColorChange;
	private int conditionColorChange;
	private float lastFuelPercent;
	[SerializeField]
	private AudioSource infoSound;
	/// <summary>
	/// Texture offsets that select cells of the LED texture; offLight is the resting state, set in
	/// Start and again on recovery.
	/// </summary>
	private Vector2 redLight = new Vector2(0.0f, 0.0f);
	private Vector2 yelowLight = new Vector2(0.5f, 0.0f);
	private Vector2 offLight = new Vector2(0.5f, 0.5f);

	void Start()
	{
		lastFuelPercent = 1f;
		if (conditionIndicator)
		{
			conditionIndicator.SetActive(false);
			fuelLedIndicator.SetActive(false);
		}
		fuelLed.mainTextureOffset = offLight;
		conditionLed.mainTextureOffset = offLight;
	}

	void Update()
	{

	}

	void FixedUpdate()
	{
		// Lerp clamps its factor to 0..1, so a speed of 0 gives -113 degrees, 80 gives 0, and
		// anything at or above 160 pins the needle at 113.
		speed = Mathf.Lerp(-113f, 113f, City2017Car.GetSpeed() / 160f);
		condition = Mathf.Lerp(-100f, 15f, City2017CarSettings.ConditionPercent());
		// The fuel factor is inverted: a full tank (1) gives -15 degrees and an empty one gives
		// 100.
		fuel = Mathf.Lerp(-15f, 100f, 1f - City2017CarSettings.FuelPercent());
		speedHand.transform.localEulerAngles = new Vector3(0f, speed, 0f);
		conditionHand.transform.localEulerAngles = new Vector3(0f, condition, 0f);
		fuelHand.transform.localEulerAngles = new Vector3(0f, fuel, 0f);
		if (City2017CarSettings.FuelPercent() < 0.33f)
		{
			ChangeFuelLight();
		}
		else if (fuelLedIndicator.activeSelf)
		{
			fuelColorChange = 0;
			fuelLedOn = false;
			if (fuelLedIndicator)
			{
				fuelLedIndicator.SetActive(false);
			}
			fuelLed.mainTextureOffset = offLight;
		}
		if (City2017CarSettings.ConditionPercent() < 0.33f)
		{
			ChangeConditionLight();
		}
		else if (conditionIndicator.activeSelf)
		{
			conditionColorChange = 0;
			conditionLedOn = false;
			if (conditionIndicator)
			{
				conditionIndicator.SetActive(false);
			}
			conditionLed.mainTextureOffset = offLight;
		}
		// Fires only on the step where fuel crosses from at or above 0.33 to below it, so the
		// sound does not repeat while fuel stays low.
		if (lastFuelPercent >= 0.33f && City2017CarSettings.FuelPercent() < 0.33f)
		{
			PlayInfoSound();
		}
		lastFuelPercent = City2017CarSettings.FuelPercent();
	}

	private void PlayInfoSound()
	{
		infoSound.Play();
	}

	/// <summary>
	/// Called on every physics step while fuel is low. The counter switches the LED every 14th
	/// step, so a full on/off cycle takes 28 steps.
	/// </summary>
	private void ChangeFuelLight()
	{
		fuelColorChange++;
		if (fuelColorChange == 14)
		{
			fuelColorChange = 0;
			if (fuelLedOn)
			{
				fuelLedOn = false;
				if (fuelLedIndicator)
				{
					fuelLedIndicator.SetActive(false);
				}
				fuelLed.mainTextureOffset = offLight;
			}
			else
			{
				fuelLedOn = true;
				if (fuelLedIndicator)
				{
					fuelLedIndicator.SetActive(true);
				}
				// Colour is chosen each time the LED turns on: below 0.15 it is red, otherwise
				// yellow.
				if (City2017CarSettings.FuelPercent() < 0.15f)
				{
					fuelLed.mainTextureOffset = redLight;
				}
				else if (City2017CarSettings.FuelPercent() < 0.33f)
				{
					fuelLed.mainTextureOffset = yelowLight;
				}
			}
		}
	}

	private void ChangeConditionLight()
	{
		conditionColorChange++;
		if (conditionColorChange == 14)
		{
			conditionColorChange = 0;
			if (conditionLedOn)
			{
				conditionLedOn = false;
				if (conditionIndicator)
				{
					conditionIndicator.SetActive(false);
				}
				conditionLed.mainTextureOffset = offLight;
			}
			else
			{
				conditionLedOn = true;
				if (conditionIndicator)
				{
					conditionIndicator.SetActive(true);
				}
				// Here the raw condition value is compared against 15 and 33 rather than a
				// percentage; when neither test passes, the offset keeps whatever it held last.
				if (City2017CarSettings.GetCondition() < 15f)
				{
					conditionLed.mainTextureOffset = redLight;
				}
				else if (City2017CarSettings.GetCondition() < 33f)
				{
					conditionLed.mainTextureOffset = yelowLight;
				}
			}
		}
	}
}
