/*
 * Shows one colour by activating its set of objects and hiding the other two sets, and starts on
 * yellow.
 */
using UnityEngine;

public enum City2017TrafficLightModuleType
{	
	Green,
	Yellow,
	Red,
	None
}

public class City2017TrafficLightModule : MonoBehaviour
{
	public GameObject[] lightGreen;
	public GameObject[] lightYellow;
	public GameObject[] lightRed;

	void Start()
	{
		SetType(City2017TrafficLightModuleType.Yellow);
	}

	public void SetType(City2017TrafficLightModuleType type)
	{
		bool green = false;
		bool yellow = false;
		bool red = false;

		if(type == City2017TrafficLightModuleType.Green) green = true;
		if(type == City2017TrafficLightModuleType.Yellow) yellow = true;
		if(type == City2017TrafficLightModuleType.Red) red = true;

		// The loop uses lightGreen's length for all three arrays, so yellow and red need at least
		// that many entries. None turns everything off.
		for(int i=0; i<lightGreen.Length; i++)
		{
			lightGreen[i].SetActive(green);
			lightYellow[i].SetActive(yellow);
			lightRed[i].SetActive(red);
		}
	}
}
