/*
 * Stops its parent while an object named "CarCollider" is inside the trigger. A walker is set to
 * idle and its SimplePeopleAnimator disabled; a car has its SimpleCarAnimator disabled and sounds
 * the horn. Leaving starts a five-second timer that resumes the parent.
 */
using UnityEngine;
using System.Collections;

public class PlayerCarDetector : MonoBehaviour {

	private bool carInside = false ;

	public bool people = false ;



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider other)
	{

		if(other.gameObject.name == "CarCollider"){
			carInside = true ;
			if(people)
			{
				transform.parent.GetComponent<SimplePeopleAnimator>().PlayIdle();
				transform.parent.GetComponent<SimplePeopleAnimator>().enabled = false ;
			}
			else {
				if(transform.parent.GetComponent<SimpleCarAnimator>())
					transform.parent.GetComponent<SimpleCarAnimator>().enabled = false ;
				SoundClass.PlayCarHorn();
			}
			
		}
	}


	void OnTriggerExit(Collider other)
	{

		if(other.gameObject.name == "CarCollider"){
			carInside = false ;
			StartCoroutine(Restart());
		}
	}

	IEnumerator  Restart () {  
		yield return new WaitForSeconds (5);       

		// A re-entry during the wait sets carInside again, so this resume is skipped, and the next
		// exit starts a fresh timer.
		if(!carInside)
		{
			if(people)
			{
				transform.parent.GetComponent<SimplePeopleAnimator>().PlayWalk();
				transform.parent.GetComponent<SimplePeopleAnimator>().enabled = true ;
			}
			else if(transform.parent.GetComponent<SimpleCarAnimator>())
				transform.parent.GetComponent<SimpleCarAnimator>().enabled = true ; 
		}
	}  
}
