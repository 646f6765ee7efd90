/*
 * Simulates a failing engine once condition is 33 or less. Every five seconds it shakes the car
 * body for three seconds, plays an engine failure sound and turns on smoke; the smoke is switched
 * off when condition recovers.
 */
using DG.Tweening;
using UnityEngine;

public class City2017CarDestroyManager : MonoBehaviour
{

	[SerializeField]
	private GameObject carBody;
	[SerializeField]
	private bool isActive;
	[SerializeField]
	private ParticleSystem smokeEmiter;
	private float lastTime;
	private int physicsSteps;

	void Start()
	{
		lastTime = Time.time;
	}

	void Update()
	{

	}

	void FixedUpdate()
	{
		physicsSteps++;
		// Nothing happens for the first 250 physics steps; after that the counter keeps growing,
		// so the check runs on every step.
		if (physicsSteps >= 250)
		{
			if (City2017CarSettings.GetCondition() <= 33f)
			{
				isActive = true;
			}
			else if (isActive)
			{
				isActive = false;
				ParticleSystem.EmissionModule emission = smokeEmiter.emission;
				emission.enabled = false;
			}
			if (!isActive)
			{
				return;
			}
			if (Time.time - lastTime >= 5f)
			{
				lastTime = Time.time;
				carBody.transform.DOShakePosition(3f, 0.07f, 10, 90f, false, true);
				City2017SoundManager.PlayCarEngineFailure();
				ParticleSystem.EmissionModule emission = smokeEmiter.emission;
				emission.enabled = true;
			}
		}
	}
}
