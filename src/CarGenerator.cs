/*
 * Hides the renderers of the waypoint markers, then spawns one randomly chosen car prefab and
 * hands it the waypoint loop, a start index and the left flag for SimpleCarAnimator to drive. The
 * loop is drawn in the editor as a closed outline.
 */
using UnityEngine;

public class CarGenerator : MonoBehaviour
{
	public GameObject[] carPrefabs;

	public bool left ;

	public Transform[] waypoints;

	void Start () {
		for(int i = 0; i < waypoints.Length; i++)
			{
				GameObject marker = waypoints[i].gameObject ;
				marker.GetComponent<Renderer>().enabled = false ;
			}

		// Random.Range excludes its upper bound, so startWaypoint is 0..3 and waypoints needs at least four
		// entries.
		CreateCar(Random.Range(0, 4), Random.Range(0, carPrefabs.Length));
	}

	void Update () {
		
	}

	void CreateCar(int startWaypoint, int carId) {
		//Create car passing pointer to array start
		GameObject 	car = Instantiate(carPrefabs[carId]);
		car.transform.parent = transform.parent;


		SimpleCarAnimator simpleCarAnimator = car.GetComponent<SimpleCarAnimator>();

		// The animator aims at the waypoint after the spawn point. Init then places the car
		// halfway between that waypoint and the next, which replaces the position set below.
		// Example: startWaypoint 1 gives pointer 2, so the car sits midway between waypoints 2 and
		// 3, facing 3.
		simpleCarAnimator.WPindexPointer = startWaypoint+1;
		simpleCarAnimator.left = left ;

		// startWaypoint 3 gives 4, which wraps to 0.
		if(simpleCarAnimator.WPindexPointer == 4)
			simpleCarAnimator.WPindexPointer = 0 ;

		simpleCarAnimator.waypoints = waypoints ;

		// The animator stays disabled, so the car does not move until another script enables it.
		simpleCarAnimator.enabled = false ;

		car.transform.position = waypoints[startWaypoint].position ;
		car.transform.parent = transform ;

		simpleCarAnimator.Init();
		
		car.SetActive(true);

	}

	void  OnDrawGizmos() {
		DrawGizmos(false) ;
	}
	
	void  OnDrawGizmosSelected () {
		DrawGizmos(true) ;
	}

	void DrawGizmos(bool selected)  {	
		if (waypoints.Length > 1) {
			Gizmos.color = (selected ) ? Color.red : new Color(1, 0, 0, 0.5F);
			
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
