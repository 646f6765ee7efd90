/*
 * After a one-second delay, moves a car along a chain of traffic points. The front axle slides
 * straight from point to point, and asks City2017TrafficPoint for the next point each time it
 * passes one. The back axle replays earlier front-axle positions from a queue, so it trails behind
 * along the same path. The body sits on the front axle and turns gradually to face from the back
 * axle toward the front, while the wheels spin at a fixed rate. Update does nothing until the
 * coroutine has built the queue and set isStarted.
 */
using System.Collections.Generic;
using UnityEngine;

public class City2017TrafficCar : MonoBehaviour {

	[SerializeField]
	private GameObject wheelFrontCenter;

	[SerializeField]
	private GameObject wheelFrontLeft;
	
	[SerializeField]
	private GameObject wheelFrontRight;

	[SerializeField]
	private GameObject wheelBackLeft;

	[SerializeField]
	private GameObject wheelBackRight;

	public GameObject carBody;
	public Transform frontAxis;
	public Transform backAxis;

	[SerializeField]
	private Transform startPoint;
	
	private Transform frontStartPoint;
	private Transform frontTargetPoint;

	private float journeyLength;
	private float carAxisDistance;

	private bool isStarted;
	
	/// <summary>
	/// Fixed-length queue of trail positions. Each frame the back axle takes the oldest entry and
	/// the front axle's position is appended, so the lag stays a constant number of frames.
	/// </summary>
	[SerializeField]
	private List<Vector3> steps = new List<Vector3>();
	
	[SerializeField]
	private float speed = 5f;
	
	[SerializeField]
	private float wheelSpeed = 100f;

	void Start () {
		StartCoroutine ("ShowSummaryDelay");
	}

	System.Collections.IEnumerator ShowSummaryDelay()
	{
		yield return new WaitForSeconds (1);
		
		frontStartPoint = startPoint;
		frontTargetPoint = frontStartPoint.GetComponent<City2017TrafficPoint>().GetNextPoint();
			
		// Cache
		carAxisDistance = Vector3.Distance (frontAxis.position, backAxis.position);
		
		float distance = Vector3.Distance (frontStartPoint.position, frontTargetPoint.position);

		// Starting at the axle distance places the front axle that far along the first segment,
		// ahead of the back axle at the start point.
		journeyLength = carAxisDistance;
		
		// Cache
		int stepCount = Mathf.FloorToInt (carAxisDistance / (Time.deltaTime * speed));
		
		// stepCount is the number of frames needed to cover the axle distance at this frame's time
		// step. For example, axle distance 3, deltaTime 0.02 and speed 5 give 0.1 per frame, so 30
		// steps.
		for(int i = 0; i < stepCount; i++)
		{
			Vector3 step;
			
			step = new Vector3 ();
			// Pre-fills the trail with points i frame-lengths from the start point toward the
			// target, so the back axle has a path before any front positions are recorded.
			step = Vector3.Lerp (frontStartPoint.position, frontTargetPoint.position, Time.deltaTime * speed * i / distance);
			
			steps.Add (step);
		}
		
		isStarted = true;
	}

	void Update () {
		if (!isStarted) {
			return;
		}

		journeyLength +=  Time.deltaTime * speed;
		
		float distance = Vector3.Distance (frontStartPoint.position, frontTargetPoint.position);
		
		// After Next, journeyLength is 0, so the lerp below places the front axle at the new start
		// point.
		if (journeyLength > distance)
		{
			Next();
		}
		
		frontAxis.position = Vector3.Lerp(frontStartPoint.position, frontTargetPoint.position, journeyLength / distance);
		// The back axle takes the oldest queued position before the front position is appended,
		// which keeps the queue length unchanged.
		backAxis.position = steps[0];
		
		steps.RemoveAt(0);
		
		Vector3 frontPosition = frontAxis.position;
		
		steps.Add(new Vector3(frontPosition.x, frontAxis.position.y, frontAxis.position.z));
		
		carBody.transform.position = frontAxis.transform.position;
		
		Quaternion bodyRotation = Quaternion.LookRotation (frontAxis.transform.position - backAxis.transform.position, transform.TransformDirection (Vector3.up));
		
		// Blending by deltaTime times 3 each frame smooths the body's turn instead of snapping it
		// to the new heading.
		carBody.transform.rotation = Quaternion.Lerp (carBody.transform.rotation, bodyRotation, Time.deltaTime * 3);
		
		// Set wheel rotation
		wheelFrontLeft.transform.Rotate (Vector3.back, (Time.deltaTime * wheelSpeed), Space.Self);
		wheelFrontRight.transform.Rotate (Vector3.back, (Time.deltaTime * wheelSpeed), Space.Self);

		wheelBackLeft.transform.Rotate (Vector3.back, (Time.deltaTime * wheelSpeed), Space.Self);
		wheelBackRight.transform.Rotate (Vector3.back, (Time.deltaTime * wheelSpeed), Space.Self);

		// The front centre wheel faces the direction of travel, with this object's back direction
		// used as its up vector.
		wheelFrontCenter.transform.rotation = Quaternion.LookRotation (frontAxis.transform.position - backAxis.transform.position, transform.TransformDirection (Vector3.back));
	}

	private void Next()
	{
		journeyLength = 0;
		
		frontStartPoint = frontTargetPoint;
		frontTargetPoint = frontTargetPoint.GetComponent<City2017TrafficPoint>().GetNextPoint();
	}
}
