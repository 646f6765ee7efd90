/*
 * Hides each object named exactly Cargo that enters this trigger, and on the third arrival only,
 * shows the end-level screen 1.5 seconds later.
 */
using UnityEngine;
using System.Collections;

public class DumpSpot : MonoBehaviour {

	int counter = 0;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "Cargo") {	
			Cargo cargo = other.gameObject.GetComponent<Cargo>();
			cargo.Deactive();
			counter++;
			if(counter == 3)
				StartCoroutine(ShowEndLevel(1.5f));
		}
	}

	IEnumerator ShowEndLevel(float duration)
	{
		yield return new WaitForSeconds(duration);
		LevelCore.ShowEndLevel ();
	}
}
