/*
 * Drives one traffic car. The car body follows two axis transforms, whose components get the start
 * point, start distance, lane side and current speed. LateUpdate eases the speed towards a target
 * that the bumper sets, passes it to both axes and spins the wheels. Each physics step places the
 * body at the front axis and turns it to face from the back axis. A crash removes the axis
 * components, bumper and body collider and hands the body to physics. Once the car is over 160
 * units from the player and has lived ten physics steps, it is removed and the manager is told.
 */
using UnityEngine;

public class City2017TrafficCarL : MonoBehaviour
{
	[SerializeField] float maxSpeed = 1;
	[SerializeField] float wheelSpeed = 100;
	[SerializeField] GameObject wheelFrontCenter;
	[SerializeField] GameObject wheelFrontLeft;
	[SerializeField] GameObject wheelFrontRight;
	[SerializeField] GameObject wheelBackLeft;
	[SerializeField] GameObject wheelBackRight;
	
	public GameObject carBody;
	public Transform frontAxis;
	public Transform backAxis;

	[SerializeField] public Transform startPoint;
	[SerializeField] public Transform targetPoint;
	public float startDistance;
	public bool isLeftSite;

	public GameObject player;
	public float distance;

	private Vector3 targetPositon = new Vector3();

	City2017TrafficCarAxis frontAxisC;
	City2017TrafficCarAxis backAxisC;

	float speed;
	float targetSpeed;

	public City2017TrafficCarLights lights;

	int destroyDelay = 0;

	public bool isDamaged = false;

	void Start()
	{
		speed = maxSpeed;
		targetSpeed = speed;

		frontAxisC = frontAxis.GetComponent<City2017TrafficCarAxis>();
		frontAxisC.startPoint = startPoint;
		// The front axis starts 4 further along than the back one, for example 14 against 10, so
		// the two axes begin apart and give the body a direction.
		frontAxisC.startDistance = startDistance + 4f;

		frontAxisC.isLeftSite = isLeftSite;
		frontAxisC.speed = speed;

		backAxisC = backAxis.GetComponent<City2017TrafficCarAxis>();
		backAxisC.startPoint = startPoint;
		backAxisC.startDistance = startDistance;

		backAxisC.isLeftSite = isLeftSite;
		backAxisC.speed = speed;
	}

	void Update()
	{
		
	}

	void LateUpdate()
	{		
		if(isDamaged)
		{
			return;
		}

		// Stopping closes the gap much faster than speeding up. At 50 frames per second, about 9%
		// of the gap closes per frame when stopping and 1% when accelerating.
		if(targetSpeed == 0f)
		{
			speed = Mathf.Lerp(speed, targetSpeed, Time.deltaTime * 4.5f);
		}
		else
		{
			speed = Mathf.Lerp(speed, targetSpeed, Time.deltaTime * 0.5f);
		}

		frontAxisC.speed = speed;
		backAxisC.speed = speed;
		
		// Wheel spin is sixteen times the speed, in degrees per second, so speed 1 gives 16. This
		// overwrites the inspector value.
		wheelSpeed = speed * 16f;

		wheelFrontLeft.transform.Rotate(Vector3.back, Time.deltaTime * wheelSpeed, Space.Self);
		wheelFrontRight.transform.Rotate(Vector3.back, Time.deltaTime * wheelSpeed, Space.Self);
		wheelBackLeft.transform.Rotate(Vector3.back, Time.deltaTime * wheelSpeed, Space.Self);
		wheelBackRight.transform.Rotate(Vector3.back, Time.deltaTime * wheelSpeed, Space.Self);
	}

	Quaternion targetRotation;

	void FixedUpdate()
	{
		// The clamp keeps the counter at 10, so removal becomes possible on the eleventh physics
		// step and on every step after it.
		if(destroyDelay > 10)
		{
			destroyDelay = 10;
		}

		distance = Vector3.Distance(frontAxis.transform.position, player.transform.position);

		if(distance > 160f && destroyDelay == 10)
		{
			City2017TrafficManager.DestroyCar();
			// Destroy takes effect after the current frame, so the rest of this step still runs.
			Destroy(gameObject);
		}

		// A wreck still counts towards removal, but its axes no longer place it, which leaves it
		// to physics.
		if(isDamaged)
		{
			destroyDelay++;
			return;
		}

		targetPositon = frontAxis.transform.position;
		carBody.transform.position = frontAxis.position;

		// LookRotation needs a non-zero direction, so when the axes coincide the body keeps its
		// last rotation.
		if(frontAxis.transform.position - backAxis.transform.position != Vector3.zero)
		{
			targetRotation = Quaternion.LookRotation(frontAxis.transform.position - backAxis.transform.position, transform.TransformDirection(Vector3.up));
			carBody.transform.rotation = targetRotation;
		}

		destroyDelay++;
	}

	public void OnFrontBumperTriggerEnter(Collider other)
	{
		Debug.Log("OnFrontBumperTriggerEnter " + other.name);

		// A wreck keeps its hazard blink: the bumper lives until the end of the frame of the hit.
		if(isDamaged)
		{
			return;
		}

		// Light detectors are ignored while the front axis is on a curve line.
		if(other.name == "TrafficLight Detector" && frontAxisC.lineType == City2017TrafficLineType.Courve)
		{
			return;
		}

		Debug.Log("OnFrontBumperTriggerEnter TrafficLight" + frontAxisC.lineType);

		targetSpeed = 0;

		if(lights)
		{
			lights.SetLightType(City2017TrafficCarLightsType.Break);
		}
	}

	public void OnFrontBumperTriggerExit(Collider other)
	{
		if(isDamaged)
		{
			return;
		}

		// Any exit restores full target speed and normal lights.
		targetSpeed = maxSpeed;

		if(lights)
		{
			lights.SetLightType(City2017TrafficCarLightsType.Normal);
		}
	}

	public void CarCollision()
	{
		if(isDamaged)
		{
			return;
		}

		if(lights)
		{
			lights.SetLightType(City2017TrafficCarLightsType.Destroy);
		}

		// With this flag set, every handler here returns early from now on.
		isDamaged = true;

		Destroy(frontAxis.gameObject.GetComponent<City2017TrafficCarAxis>());
		Destroy(backAxis.gameObject.GetComponent<City2017TrafficCarAxis>());
		Destroy(GetComponentInChildren<City2017TrafficCarFrontBumber>().gameObject);
		Destroy(transform.Find("Car Body").Find("Body Collider").gameObject);


		// The axes become children of the body, so they move with it once physics drives it.
		frontAxis.transform.parent = carBody.transform;
		backAxis.transform.parent = carBody.transform;

		transform.Find("Car Body").Find("Lod Collider").gameObject.SetActive(true);


		// The first Rigidbody found under the car becomes non-kinematic, so the body falls and
		// tumbles under physics.
		transform.GetComponentInChildren<Rigidbody>().isKinematic = false;
	}
}
