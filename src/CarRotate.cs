using UnityEngine;

/// <summary>
/// Spins the object about world up while exactly one finger drags; two fingers do nothing.
/// </summary>
public class CarRotate : MonoBehaviour
{
	float h = 0.0f;
	float v = 0.0f;
	
	float horozontalSpeed = 2.0f;
	float verticalSpeed = 2.0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void FixedUpdate () {	
		
		
		if (Input.touchCount == 1) {
			Touch touch = Input.GetTouch(0);
			
			if(touch.phase == TouchPhase.Moved){
				// Each pixel of horizontal drag turns 2 degrees, with rightward drag turning
				// anticlockwise.
				h = horozontalSpeed * touch.deltaPosition.x;
				
				transform.Rotate(0, -h, 0, Space.World);
			}
		}
		
	}
}
