/*
 * Marks the level goal. Each physics step it measures the distance to the assigned car, and once
 * the car has stayed within 3 units for delayTarget consecutive steps it asks LevelCore to show
 * the end screen.
 */
using UnityEngine;

public class MetaPoint : MonoBehaviour
{
	public GameObject car;
	public float distance;
	
	int delay = 0;
	public int delayTarget = 20;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	void FixedUpdate ()
	{
		if(!car)
			return;
		
		distance = Vector3.Distance(transform.position, car.transform.position);
		
		if(distance < 3f){
			delay++;
			if(delay < delayTarget)
				return;
			
			LevelCore.ShowEndLevel();
		}else{
			delay = 0;
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		Debug.Log("collision " + collision.collider.name + "  " + name);
	}
	
	void OnTriggerEnter(Collider other)
	{
		Debug.Log("collision " + other.gameObject.name);
	}
	
}
