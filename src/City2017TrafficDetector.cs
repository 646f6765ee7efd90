/*
 * Marks a point on a lane where content spawns as the player drives past. When the collider named
 * PlayerCarCollider Traffic enters, the detector records itself for respawn. At most once per 10
 * seconds it then tries, in order, a waiting client, trash, a bonus, a car and a pedestrian,
 * stopping at the first client, car or pedestrian that reports success. It also places an assigned
 * client beside the lane and can move the client to the other side to face a route.
 */
using UnityEngine;

public class City2017TrafficDetector : MonoBehaviour
{
	public Transform line;
	public float distance;
	public bool debug = false;
	public bool car = true;
	public bool npc = true;
	public bool client = true;
	public bool trash = true;


	float lastTime;
	GameObject bonusObject;

	public GameObject activeClient;

	City2017TrafficLineGenerator lineGenerator;

	void Start()
	{
		lineGenerator = GetComponentInParent<City2017TrafficLineGenerator>();
		// Only the visible mesh is removed, and the collider keeps detecting.
		Destroy(GetComponent<MeshRenderer>());
		Destroy(GetComponent<MeshFilter>());

		if(debug)
		{
			City2017TrafficManager.CreateCar(line.gameObject, distance, false);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.name == "PlayerCarCollider Traffic")
		{	
			if(client)
			{
				City2017CarRespawn.SetLastStreetDetector(this);
			}

			// lastTime starts at 0, so nothing spawns until Time.time is past 10.
			if(Time.time - lastTime > 10)
			{
				lastTime = Time.time;

				if(client && City2017ClientMenager.CreateWaitingClient(gameObject)) return;
				if(trash) City2017TrashMenager.CreateTrash(gameObject);
				// A new bonus is made only while none from this detector is alive, because a
				// destroyed object compares as false.
				if(!bonusObject) bonusObject = City2017BonusMenager.CreateBonus(gameObject);
				if(car && CreateCar()) return;
				if(npc && City2017TrafficNPCMenager.CreateNPC(gameObject, lineGenerator)) return;
			}
		}	
	}

	public bool CreateCar(bool test = false)
	{	
		return City2017TrafficManager.CreateCar(line.gameObject, distance, test);
	}

	/// <summary>
	/// Places the client at the right-side offset for a two-lane or four-lane road by way of a
	/// temporary cube. The client ends up as a child of this detector, with the detector's
	/// rotation.
	/// </summary>
	public void SetClientMeta(GameObject client)
	{
		bool isFourLine = GetComponentInParent<City2017TrafficLineGenerator>().isFourLine;

		GameObject clientSlot = GameObject.CreatePrimitive(PrimitiveType.Cube);

		clientSlot.transform.parent = transform;
		clientSlot.transform.localEulerAngles = Vector3.zero;

		if(isFourLine)
		{
			clientSlot.transform.localPosition = City2017TrafficSettings.TARGET_RIGHT_POSITION_4;
		}
		else
		{
			clientSlot.transform.localPosition = City2017TrafficSettings.TARGET_RIGHT_POSITION_2;
		}

		client.transform.parent = clientSlot.transform;
		client.transform.localPosition = Vector3.zero;
		client.transform.localEulerAngles = clientSlot.transform.localEulerAngles;
		client.transform.parent = transform;
		activeClient = client;

		Destroy(clientSlot);
	}

	/// <summary>
	/// The route needs at least two points, and its second-last point, taken flat in x and z, is
	/// the target. A helper cube at the client looks at that point, and its local yaw decides the
	/// side. At 30 or 300, which are within 90 degrees of the client's forward, the client moves to
	/// the left offset and turns 180.
	/// </summary>
	public void UpdateMetaPosition(Vector3[] route)
	{
		Vector2 routePoint = new Vector2(route[route.Length-2].x, route[route.Length-2].z);

		GameObject lookHelper = GameObject.CreatePrimitive(PrimitiveType.Cube);
		lookHelper.transform.parent = activeClient.transform;
		lookHelper.transform.localPosition = Vector3.zero;
		lookHelper.transform.localEulerAngles = Vector3.zero;

		lookHelper.transform.LookAt(new Vector3(routePoint.x, lookHelper.transform.position.y, routePoint.y), Vector3.up);

		Vector2 clientPosition = new Vector2(activeClient.transform.position.x, activeClient.transform.position.z);
		Vector2 forward = routePoint - clientPosition;
		
		float angle = lookHelper.transform.localEulerAngles.y; 
		bool isFourLine = GetComponentInParent<City2017TrafficLineGenerator>().isFourLine;

		Debug.Log("UpdateMetaPosition " + isFourLine + " angle: " + angle + " angle floor: " + Mathf.Abs(angle));

		if(Mathf.Abs(angle) <= 90 || Mathf.Abs(angle) >= 270)
		{
			if(isFourLine)
			{
				activeClient.transform.localPosition = City2017TrafficSettings.TARGET_LEFT_POSITION_4;
			}
			else
			{
				activeClient.transform.localPosition = City2017TrafficSettings.TARGET_LEFT_POSITION_2;
			}

			activeClient.transform.localEulerAngles = new Vector3(0, 180, 0);
		}

		Destroy(lookHelper);
	}
}
