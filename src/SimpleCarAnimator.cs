/*
 * Drives a car around a closed loop of waypoints with two states run from Update. In state 0,
 * Accell turns toward the target waypoint, speeds up and moves. Reaching it switches to state 1,
 * where Slow brakes to a halt, waits stopTime and returns to state 0. Init must run after
 * waypoints and WPindexPointer are set, as CarGenerator does. FixedUpdate blinks the indicator
 * lights as the car nears a waypoint.
 */
using UnityEngine;
using System.Collections;


public class SimpleCarAnimator : MonoBehaviour
{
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
	public bool left ;
	public GameObject flashFront ;
	public GameObject flashBack;
	/// <summary>
	/// Starts above 80, so nothing blinks until Accell resets the counter to 0.
	/// </summary>
	int nextPointFlashCounter = 100 ;
	
	void Start()
	{
		if(flashFront)
		{
				flashFront.SetActive(false);
				flashBack.SetActive(false);
		}
		if(left)
		{
			// Mirrors the lights' local x so they sit on the other side when left is set.
			flashFront.transform.localPosition = new Vector3(- flashFront.transform.localPosition.x , flashFront.transform.localPosition.y, flashFront.transform.localPosition.z);
			flashBack.transform.localPosition = new Vector3(- flashBack.transform.localPosition.x , flashBack.transform.localPosition.y, flashBack.transform.localPosition.z);
		}
	}

	public void Init()
	{
		functionState = 0 ;
		waypoint = waypoints[WPindexPointer] ;

		Transform current ;
		Transform next ;

		if(WPindexPointer+1 == waypoints.Length)
		{
			current = waypoints[WPindexPointer] ;
			next = waypoints[0];
		}
		else {
			current = waypoints[WPindexPointer] ;
			next = waypoints[WPindexPointer + 1];

		}

		transform.position = Vector3.Lerp(current.transform.position, next.transform.position, 0.5f);
		transform.rotation = Quaternion.LookRotation(next.transform.position - current.transform.position) ;

		// The pointer moves on so the car drives toward next, the waypoint it already faces.
		if(WPindexPointer+1 == waypoints.Length)
		{
			WPindexPointer = 0;
		}
		else
		{
			WPindexPointer++ ;
		}


		waypoint = waypoints[WPindexPointer] ;
	}
	
	
	void Update () {

		if(functionState == 0)
			Accell();
		// Runs every frame while in state 1 until the car has stopped, starting a new Slow each
		// time. Code before a coroutine's first yield runs at once, so each frame applies one
		// braking step.
		if(functionState == 1 && currentSpeed > 0)
			StartCoroutine(Slow());
	    
		waypoint = waypoints[WPindexPointer] ;
	}

	void FixedUpdate()
	{
		if(nextPointFlashCounter < 80 && flashFront)
		{
			nextPointFlashCounter +=1 ;
			if(nextPointFlashCounter % 10 == 0)
			{
					flashFront.SetActive(!flashFront.activeSelf);
					flashBack.SetActive(!flashBack.activeSelf);
			}
		}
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
	
		// Speed rises by accel squared per frame, not per second. With the defaults, 0.64 per
		// frame reaches the limit of 10 in 16 frames.
		currentSpeed += accel * accel;

		if(currentSpeed >= speedLimit) {
			currentSpeed = speedLimit;
		}

		transform.Translate (0 ,0 , Time.deltaTime * currentSpeed);


		if(waypoint)
		{
			float distance = Vector3.Distance(transform.position, waypoint.position);
			if(distance< 1) {
				OnTriggerEnter2 ();
		
			}

			// The car crosses the 9–10 band over several frames, and each one restarts the
			// counter. FixedUpdate then toggles both lights every 10 steps, 8 times up to 80, so
			// they end as they began.
			if(distance<10 && distance > 9){
				nextPointFlashCounter = 0;
			}
		}
			
	}

	void OnTriggerEnter2(){
		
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
		
		// Starting from 10 with inertia 0.9, the speed falls to 1 or below after 22 frames. It is
		// then zeroed, so Update starts no more braking steps.
		if(currentSpeed <= minSpeed) {
			currentSpeed = 0;
			yield return new WaitForSeconds (stopTime);
			functionState = 0 ;		
		}
		

		
	}

	void OnDrawGizmos() {
		DrawGizmos(false);
	}

	
	void OnDrawGizmosSelected () {
		DrawGizmos(true);
	}
	
	void DrawGizmos(bool selected) {
		
		if (waypoints.Length > 1) {
			Gizmos.color = (selected) ? Color.red : new Color(1, 0, 0, 0.5F);

			Vector3 current = waypoints[0].position ;
			for (int i = 0; i < waypoints.Length; i++)
			{
				Vector3 next ;
				if(i == waypoints.Length-1)
					next = waypoints[0].position ;
				else
					next = waypoints[(i+1) % waypoints.Length].position;
				
				Gizmos.DrawLine(current,next);
				current = next;
			}
		}
		
	}
	
}
