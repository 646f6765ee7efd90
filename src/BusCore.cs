using UnityEngine;
using System.Collections;

public class BusCore : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		StartCoroutine (Init ());
	}

	IEnumerator Init ()
	{
		// The delay means every Start in the scene has run before this.
		yield return new WaitForSeconds (0.3f);
		LevelCore.HEALTH_AUTO_DESTROY = false;
		HUD_HealthBar.Active ();
	}

	// Update is called once per frame
	void Update ()
	{

	}
}
