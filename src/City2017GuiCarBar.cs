/*
 * An empty behaviour: Start and Update have no body.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class City2017GuiCarBar : MonoBehaviour
{
	void Start()
	{
		
	}

	void Update()
	{
		
	}
}
