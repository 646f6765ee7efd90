/*
 * Spawns one random passenger model as a child of this object 0.2 seconds after start and sets it
 * waving. It can later turn the model to walk and slide it along local x with an iTween value
 * tween.
 */
using UnityEngine;
using System.Collections;

public class BusPassenger : MonoBehaviour
{
	public GameObject people;
	// Use this for initialization
	void Start ()
	{
		Debug.Log ("BusPassenger " + gameObject);
		StartCoroutine (Init ());
	}

	IEnumerator Init ()
	{
		yield return new WaitForSeconds (0.2f);
		CreatePassenger (1);
	}

	void CreatePassenger (int id)
	{
		GameObject prefab = PeoplesResource.getRandomPrefab ();
		// If no prefab is returned, nothing is spawned and people stays unset.
		if (prefab) {
			people = Instantiate (prefab);
			people.transform.parent = transform;
			// With id 1, the local z is 2 - 2*1 = 0.
			people.transform.localPosition = new Vector3 (4.5f, 0, 2 - 2 * id);
			people.transform.localEulerAngles = new Vector3 (0, 180, 0);
			people.transform.localScale = new Vector3 (1.28f, 1.28f, 1.28f);
			people.SetActive (true);
			people.GetComponent<Animator> ().Play ("wave");
		}
	}

	public void SetAnimationStartPosition ()
	{
		people.transform.localPosition = new Vector3 (6, 0, 1);
		people.transform.localEulerAngles = new Vector3 (0, 270, 0);
		people.transform.localScale = new Vector3 (1.28f, 1.28f, 1.28f);
		people.GetComponent<Animator> ().Play ("walk");
		// iTween calls updateNewValue on this object with values from 0 to 1 over 1.5 seconds.
		// TweenMoveFinished is named as the completion callback.
		Hashtable ht = iTween.Hash ("from", 0f, "to",  1f, "time", 1.5f, "delay", 0f, "easeType", iTween.EaseType.linear, "onupdate", "updateNewValue", "oncomplete", "TweenMoveFinished");
		iTween.ValueTo (gameObject, ht);
	}

	public void updateNewValue (float newValue)
	{
		if (people) {
			// Maps the tween value linearly onto local x, from 4.5 at 0 down to 2.5 at 1, with z
			// held at 1.
			people.transform.localPosition = new Vector3 (4.5f - 2 * newValue, 0, 1);
		}
	}

	public void SetAnimation (string animation)
	{
		people.GetComponent<Animator> ().Play (animation);
	}

	// Update is called once per frame
	void Update ()
	{

	}
}
