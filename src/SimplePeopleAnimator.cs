/*
 * Moves a walker around a loop of waypoints with the same two-state cycle as SimpleCarAnimator: it
 * walks in state 0 and slows to a stop at each waypoint in state 1. The walker's Animator switches
 * between "walk" and "idle" as it stops and starts. With car set, the Animator calls in Start,
 * OnTriggerEnter2 and Slow are skipped. PlayerCarDetector calls PlayIdle and PlayWalk while a car
 * blocks the way.
 */
using UnityEngine;
using System.Collections;


public class SimplePeopleAnimator : MonoBehaviour
{

	public GameObject people ;

	//	for car purposes, the animator commands are treated as a car signals ( flashes or sth. else)
	public bool car = false ;
	//	Unity5 speed
	public float accel = 0.8f ;
	public float inertia = 0.9f ;
	public float speedLimit = 10 ;
	public float minSpeed = 1 ;
	public float stopTime = 1 ;

	private float currentSpeed = 0 ;
	public float rotationDamping = 6.0f;

	public bool smoothRotation = true ;

	float functionState = 0 ;
	bool  accelState = false ;
	bool  slowState = false ;

	private Transform waypoint ;

	public Transform[] waypoints;

	public int WPindexPointer;

	void Start () {

		functionState = 0 ;
		waypoint = waypoints[WPindexPointer];

		if(!car && people && people.GetComponent<Animator>())
			people.GetComponent<Animator>().Play("walk");
	}

	public void Init()
	{
		// Hides every waypoint marker's renderer, leaving waypoint on the last one until Start or
		// Update reassigns it.
		for(int i = 0; i < waypoints.Length; i++)
		{
			waypoint = waypoints[i];
			waypoint.gameObject.GetComponent<Renderer>().enabled = false ;
		}
	}

	// Update is called once per frame
	void Update () {
		
		if(functionState == 0)
			Accell();
		if(functionState == 1 && currentSpeed > 0)
			StartCoroutine(Slow());

				waypoint = waypoints[WPindexPointer] ;
	}
	
	void  Accell () {
		if(!accelState)
		{
			
			accelState = true ;
			slowState = false ;
			
		}
		
		if(waypoint && smoothRotation)
		{
			
			Quaternion rotation = Quaternion.LookRotation(waypoint.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationDamping);
		}
		
		currentSpeed += accel * accel;


		transform.Translate (0 ,0 , Time.deltaTime * currentSpeed);
		
		float distance = Vector3.Distance(transform.position, waypoint.position);
		
		if(distance< 1) {
			OnTriggerEnter2 ();
		}


		// The clamp runs after the move, so the frame that crosses the limit moves at up to
		// speedLimit plus accel squared, for example 9.6 + 0.64 = 10.24.
		if(currentSpeed >= speedLimit) {
			currentSpeed = speedLimit;
		}
		
	}
	
	void OnTriggerEnter2(){
		if( !car && people) 	
			people.GetComponent<Animator>().Play("idle"); 

		functionState = 1 ;
		WPindexPointer+=1 ;
		if(WPindexPointer>=waypoints.Length){
			WPindexPointer = 0 ;
		}

		
	}

	
	
	IEnumerator Slow(){
		if(!slowState)
		{
			accelState = false ;
			slowState = true ;
			
		}
		
		currentSpeed = currentSpeed * inertia;
		transform.Translate (0 ,0 , Time.deltaTime * currentSpeed);
		
		if(currentSpeed <= minSpeed) {
			currentSpeed = 0;
			yield return new WaitForSeconds (stopTime);

			// The walk animation restarts together with state 0, so the pose and the movement
			// resume in the same frame.
			if(!car && people)
				people.GetComponent<Animator>().Play("walk");

			functionState = 0 ;		
		}
		
		
		
	}

	public void PlayIdle()
	{
		if(people)
			people.GetComponent<Animator>().Play("idle"); 


	}

	public void PlayStop()
	{
		if(people)
			people.GetComponent<Animator>().Play("idle"); 
		
		
	}

	public void PlayWalk()
	{
		if(people)
			people.GetComponent<Animator>().Play("walk"); 
		
		
	}
}
