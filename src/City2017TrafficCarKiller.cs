/*
 * Component whose Start and Update bodies are empty, so it adds no behaviour of its own.
 */
using UnityEngine;

public class City2017TrafficCarKiller : MonoBehaviour
{
	void Start()
	{
		
	}

	void Update()
	{
		
	}
}
