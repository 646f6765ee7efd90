/*
 * Invisible trigger for one car light: its renderer is removed at start, and the first trigger
 * entry reports that light type as broken, only once.
 */
using UnityEngine;

public class City2017CarLight : MonoBehaviour
{

	[SerializeField]
	private City2017CarLights carLights;
	[SerializeField]
	private CarLightType type;
	private bool isBroken;

	void Start()
	{
		Destroy(GetComponent<Renderer>());
	}

	void Update()
	{

	}

	void OnTriggerEnter(Collider other)
	{
		if (!isBroken)
		{
			isBroken = true;
			carLights.BrokeLight(type);
		}
	}
}
