/*
 * Keeps a static level timer that counts up from 0, or down from 30 in time trial, while pause is
 * false; readers get it rounded to hundredths or in whole milliseconds.
 */
using UnityEngine;

public class LevelClock : MonoBehaviour
{
	private static float time;

	public bool pause;

	private void Start()
	{
		time = 0f;
		if (GameSettings.TIME_TRIAL)
		{
			time = 30f;
		}
	}

	private void Update()
	{
		if (!pause)
		{
			if (GameSettings.TIME_TRIAL)
			{
				time -= 1f * Time.deltaTime;
			}
			else
			{
				time += 1f * Time.deltaTime;
			}
		}
	}

	public static float GetTime()
	{
		// Example: 12.3456 gives 12.35.
		return Mathf.Round(time * 100f) / 100f;
	}

	public static long GetLongTime()
	{
		// The cast truncates toward zero: 12.3456 gives 12345.
		return (long)(time * 1000f);
	}

	public static void AddExtraTime(int seconds)
	{
		time += (float)seconds;
	}
}
