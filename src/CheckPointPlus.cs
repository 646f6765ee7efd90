/*
 * A waypoint that the car reaches by coming within 3 units of it; each physics step spins the tube
 * and measures that distance. If a mode flag is set (taxi, delivery, bus, ambulance or
 * construction), the mode stops and hides the car, hides the HUD and radar, pauses the level clock
 * and shows a scene, and a coroutine restores everything after a fixed wait. Without a mode, the
 * car must stay in range while a progress bar fills. After that, the checkpoint runs the actions
 * listed in nextTargetObject and nextTargetFuntcionName, or advances the compass, and destroys
 * itself. A Sleep action pauses the action list, which resumes later from where it stopped.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class CheckPointPlus : MonoBehaviour
{	
	/// <summary>
	/// Degrees per second for the tube spin. updateNewValue also uses it as the 90-degree swing
	/// range of the taxi door.
	/// </summary>
	private const float speed = 90;
	/// <summary>
	/// Init reparents this object to its grandparent 0.1 s after start, so it no longer sits under
	/// its current parent.
	/// </summary>
	public GameObject constObject;	

    public Compass compass;
    public GameObject car;
    public GameObject tube;

    /// <summary>
    /// Public, and recomputed each physics step, so the current car distance can be seen on the
    /// component.
    /// </summary>
    public float distance;
		
	/// <summary>
	/// Counted in physics steps, not seconds. For example, at 50 steps per second the default of 20
	/// fills in 0.4 s.
	/// </summary>
	public float delayTarget = 20f;
	
	/// <summary>
	/// Paired by index with nextTargetFuntcionName, so both arrays need the same ordering and at
	/// least as many names as objects.
	/// </summary>
	public GameObject [] nextTargetObject;
	/// <summary>
	/// Each entry is "Active", "Deactive", "PlayAnimation,&lt;clip&gt;", "Sleep,&lt;seconds&gt;",
	/// or any other method name, which is sent through SendMessage.
	/// </summary>
	public string [] nextTargetFuntcionName;

	private float delay;
	/// <summary>
	/// When set, Start runs the action list at load, without the car reaching the checkpoint.
	/// </summary>
	public bool isDebug; 
	
	public bool isAnimationActive = true;

	public GameObject hud;
	public GameObject radar;

	// taxi
	public bool isTaxi;
	/// <summary>
	/// Each InDock flag makes its mode's setup run only once. FixedUpdate keeps calling the mode
	/// while the car's transform stays in range, even after the car is deactivated.
	/// </summary>
	private bool taxiInDock;
	public GameObject taxiScene;
	public GameObject taxiDoor;

	// delivery
	public bool isDelivery;
	private bool deliveryInDock;
	public GameObject deliveryScene;
	public GameObject deliveryBox;
	
	// bus
	public bool isBus;
	private bool busInDock;
	public GameObject busScene;
	
	// ambulance
	public bool isAmbulance;
	private bool ambulanceInDock;
	public GameObject ambulanceScene;
	
	// construction
	public bool isConstruction;
	private bool constructionInDock;
	public GameObject constructionScene;

	void Start ()
	{
		// Init waits before it acts, so a debug SendMessages call runs before the reparenting.
		StartCoroutine(Init());
					
		if(isDebug)
			SendMessages();
	}

	IEnumerator Init()
	{
      	yield return new WaitForSeconds(0.1f);
		// Reparenting reads parent.parent, so constObject must have a parent.
		if(constObject)
            constObject.transform.parent = constObject.transform.parent.parent;
		
		if(isDelivery)
			deliveryBox.SetActive(true);
	}

	void FixedUpdate ()
	{
		// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the tube turns 90
		// degrees per second.
		if(isAnimationActive)
			tube.transform.Rotate(0, speed * Time.deltaTime, 0);

		if(!car)
			return;

        distance = Vector3.Distance(transform.position, car.transform.position);
        // The mode flags are tested in this order, so if several are set only the first one
        // applies.
        if (distance < 3)
        {
			Debug.Log("TEST " + gameObject.name + " isBus " + isBus);
			if(isTaxi)
			{
				Taxi();
			}else if(isDelivery)
			{
				Delivery();
			}else if(isBus)
			{
				Bus();
			}else if(isAmbulance)
			{
				Ambulance();
			}else if(isConstruction)
			{
				Construction();
			}else
			{
				// Progress reaches completion only on the step where delay exceeds delayTarget.
				// With the default of 20, that happens on the 21st step in range.
				delay++;
				if (delay > delayTarget)
				{
                    HUD_HealthBar.Active();

					// When the action list is not empty, it replaces the compass advance.
					if(nextTargetObject.Length > 0)
						SendMessages();
					else
						compass.SetNextWeyPoint();

					// Destroy is deferred to the end of the frame, so the lines after it still run
					// in this step.
					Destroy(gameObject);
					Destroy(this);
                    HUD_CheckPointBar.Hide();
				}else
				{
	                // For example, a delay of 10 with a target of 20 shows the bar at 0.5.
	                HUD_CheckPointBar.SetValue(delay / delayTarget);
	                HUD_CheckPointBar.Show();
				}
			}

		}else
		{
			HUD_CheckPointBar.Hide();
			// Leaving the range resets progress, so the car must stay in range without a break.
			delay = 0;
		}
			
	}



	void AddExtraFeature()
	{
	}

	void SendMessages()
	{
		int targetCount = nextTargetObject.Length;
		// Starts at lastId, which is 0 on the first call. After a Sleep it starts at the entry
		// following that Sleep.
		for (int i = lastId; i < targetCount; i++)
		{
			// Entries with an empty object slot are skipped, including any Sleep entry placed
			// there.
			if(nextTargetObject[i])
			{
				// The first comma-separated part is the action; the second, where used, is its
				// argument.
				string [] parts = nextTargetFuntcionName[i].Split(',');
				string functionName = parts[0];
				Debug.Log("functionName :"+functionName+";");

				if(functionName == "Active")
				{
					nextTargetObject[i].SetActive(true);
				}else if(functionName == "Deactive")
				{
					nextTargetObject[i].SetActive(false);
				}else if(functionName == "PlayAnimation")
				{
					string animationName = parts[1];
					nextTargetObject[i].SendMessage("PlayAnimation", animationName);
				}else if(functionName == "Sleep")
				{
					// For example, with [Active, "Sleep,2", Deactive], Active runs first. Sleep
					// sets lastId to 2 and ends the loop, and after 2 s the next call runs
					// Deactive.
					lastId = i+1;
					// Invariant culture makes "1.5" parse with a dot decimal whatever the device
					// locale.
					sleepTime = float.Parse(nextTargetFuntcionName[i].Split(',')[1], System.Globalization.CultureInfo.InvariantCulture);
					Debug.Log("sleepTime " + sleepTime);
					// Run by the level core, since a reached stop destroys itself before the sleep ends.
					LevelCore.INSTANCE.StartCoroutine(Sleep());
					break;
				}else
				{
					// The whole entry, including any commas, is used as the method name.
					nextTargetObject[i].SendMessage(nextTargetFuntcionName[i]);	
				}
			}
		}				
	}

	/// <summary>
	/// State shared between SendMessages and Sleep, which lets the action list resume where it
	/// stopped.
	/// </summary>
	int lastId;
	float sleepTime;
	
	IEnumerator Sleep()
	{
	  	yield return new WaitForSeconds(sleepTime);
        SendMessages();
	}


	void Taxi()
	{
		if(!taxiInDock)
		{
			// Every mode uses this sequence: it hides the HUD, disables the car's control and
			// physics, hides the tube, shows the scene, advances the compass and pauses the clock.
			// The car is deactivated last.
			hud.SetActive(false);
			radar.SetActive(false);
			taxiInDock = true;
			car.GetComponent<CarUserControl>().enabled = false;
			car.GetComponent<CarController>().enabled = false;
			car.GetComponent<Rigidbody>().isKinematic = true;
            tube.GetComponent<Renderer>().enabled = false;
			taxiScene.SetActive(true);
			compass.SetNextWeyPoint();
			HUD_CheckPointBar.Hide();
			GetComponent<TaxiPassenger>().SetAnimationStartPosition();
			// The return timing follows the door tweens. The door opens from 0.2 s to 1.7 s and
			// closes from 4.2 s to 4.7 s. The close sound plays at 4.6 s, and control returns at
			// 4.8 s.
			StartCoroutine(TaxiReturn());
			OpenDoor();
		    LevelCore.PauseClock();
            car.SetActive(false);
		}
	}

	IEnumerator TaxiReturn()
	{
		yield return new WaitForSeconds(4.6f);
		SoundClass.PlayCarDoorClose();
      	yield return new WaitForSeconds(0.2f);
        // The car's control and physics are restored before it is reactivated, and its velocities
        // are zeroed afterwards so it restarts at rest.
        car.GetComponent<CarUserControl>().enabled = true;
        car.GetComponent<CarController>().enabled = true;
        car.GetComponent<Rigidbody>().isKinematic = false;
        HUD_Accelerate.Reset();
		car.SetActive(true);
        car.GetComponent<Rigidbody>().velocity = Vector3.zero;
		car.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		Destroy(gameObject);
		Destroy(this);
		hud.SetActive(true);
		radar.SetActive(true);
        LevelCore.ReturnClock();
	}

	void OpenDoor()
	{
		// Both ValueTo tweens on this object drive updateNewValue. The first goes from 0 to 1 over
		// 1.5 s, the second from 1 to 0 over 0.5 s.
		Hashtable tweenParam = iTween.Hash( "from",0f, "to", 1f, "time", 1.5f, "delay", 0.2f, "easeType", iTween.EaseType.easeInQuad, "onupdate", "updateNewValue", "oncomplete", "TweenMoveFinished");
		iTween.ValueTo(gameObject, tweenParam);
		
		Hashtable tweenParamClose = iTween.Hash( "from",1f, "to", 0f, "time", 0.5f, "delay", 4.2f, "easeType", iTween.EaseType.easeInQuad, "onupdate", "updateNewValue", "oncomplete", "TweenMoveFinished");
		iTween.ValueTo(gameObject, tweenParamClose);	
	}
	
	void TweenMoveFinished()
	{
	
	}

    public void updateNewValue(float newValue)
    {
        // 0 keeps the door at 270 degrees; 1 swings it to 180. Bus and ambulance tweens on this
        // object call this too, so only the taxi scene moves the door.
        if(isTaxi)
            taxiDoor.transform.localEulerAngles = new Vector3(270,270-(speed*newValue),0);
    }


	void Delivery()
	{
		if(!deliveryInDock)
		{
			hud.SetActive(false);
			radar.SetActive(false);
			deliveryInDock = true;
			car.GetComponent<CarUserControl>().enabled = false;
			car.GetComponent<CarController>().enabled = false;
			car.GetComponent<Rigidbody>().isKinematic = true;
            tube.GetComponent<Renderer>().enabled = false;
			deliveryScene.SetActive(true);
			compass.SetNextWeyPoint();
			HUD_CheckPointBar.Hide();
			// Delivery reuses the TaxiPassenger component but only sets it to its idle animation.
			GetComponent<TaxiPassenger>().SetAnimation("idle");
			// DeliveryReturn destroys the scene and box rather than this checkpoint. The
			// checkpoint stays, and deliveryInDock keeps the setup from repeating.
			StartCoroutine(DeliveryReturn());

		    LevelCore.PauseClock();
            car.SetActive(false);
		}
	}

	IEnumerator DeliveryReturn()
	{
		yield return new WaitForSeconds(0.5f);
		// The box disappears 0.5 s in, and the car returns at 1.2 s.
		Destroy(deliveryBox);
		yield return new WaitForSeconds(0.7f);
        car.GetComponent<CarUserControl>().enabled = true;
        car.GetComponent<CarController>().enabled = true;
        car.GetComponent<Rigidbody>().isKinematic = false;
        HUD_Accelerate.Reset();
		car.SetActive(true);
        car.GetComponent<Rigidbody>().velocity = Vector3.zero;
		car.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		Destroy(deliveryScene);
		
		hud.SetActive(true);
		radar.SetActive(true);
        LevelCore.ReturnClock();
	}

	void Bus()
	{
		if(!busInDock)
		{
			hud.SetActive(false);
			radar.SetActive(false);
			busInDock = true;
			car.GetComponent<CarUserControl>().enabled = false;
			car.GetComponent<CarController>().enabled = false;
			car.GetComponent<Rigidbody>().isKinematic = true;
            tube.GetComponent<Renderer>().enabled = false;
			busScene.SetActive(true);
			compass.SetNextWeyPoint();
			HUD_CheckPointBar.Hide();
			GetComponent<BusPassenger>().SetAnimationStartPosition();
			StartCoroutine(BusReturn());

		    LevelCore.PauseClock();
            car.SetActive(false);
		}
	}

	IEnumerator BusReturn()
	{
      	// The bus stop lasts 2 s before the car is restored and this checkpoint is destroyed.
      	yield return new WaitForSeconds(2);
        car.GetComponent<CarUserControl>().enabled = true;
        car.GetComponent<CarController>().enabled = true;
        car.GetComponent<Rigidbody>().isKinematic = false;
        HUD_Accelerate.Reset();
		car.SetActive(true);
        car.GetComponent<Rigidbody>().velocity = Vector3.zero;
		car.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		Destroy(gameObject);
		Destroy(this);
		hud.SetActive(true);
		radar.SetActive(true);
        LevelCore.ReturnClock();
	}



	void Ambulance()
	{
		if(!ambulanceInDock)
		{
			hud.SetActive(false);
			radar.SetActive(false);
			ambulanceInDock = true;
			car.GetComponent<CarUserControl>().enabled = false;
			car.GetComponent<CarController>().enabled = false;
			car.GetComponent<Rigidbody>().isKinematic = true;
            tube.GetComponent<Renderer>().enabled = false;
			ambulanceScene.SetActive(true);
			compass.SetNextWeyPoint();
			HUD_CheckPointBar.Hide();
			// Ambulance mode starts its scene through the AmbulancePeoples component.
			GetComponent<AmbulancePeoples>().SetAnimationStartPosition();
			StartCoroutine(AmbulanceReturn());

		    LevelCore.PauseClock();
            car.SetActive(false);
		}
	}

	IEnumerator AmbulanceReturn()
	{
      	yield return new WaitForSeconds(2);
        car.GetComponent<CarUserControl>().enabled = true;
        car.GetComponent<CarController>().enabled = true;
        car.GetComponent<Rigidbody>().isKinematic = false;
        HUD_Accelerate.Reset();
		car.SetActive(true);
        car.GetComponent<Rigidbody>().velocity = Vector3.zero;
		car.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		Destroy(gameObject);
		Destroy(this);
		hud.SetActive(true);
		radar.SetActive(true);
        LevelCore.ReturnClock();
	}

	void Construction()
	{
		if(!constructionInDock)
		{
			hud.SetActive(false);
			radar.SetActive(false);
			constructionInDock = true;
			car.GetComponent<CarUserControl>().enabled = false;
			car.GetComponent<CarController>().enabled = false;
			car.GetComponent<Rigidbody>().isKinematic = true;
            tube.GetComponent<Renderer>().enabled = false;
			constructionScene.SetActive(true);
			compass.SetNextWeyPoint();
			HUD_CheckPointBar.Hide();
			// Construction mode has no passenger component to start and waits 4 s.
			StartCoroutine(ConstructionReturn());

		    LevelCore.PauseClock();
            car.SetActive(false);
		}
	}

	IEnumerator ConstructionReturn()
	{
      	yield return new WaitForSeconds(4);
        car.GetComponent<CarUserControl>().enabled = true;
        car.GetComponent<CarController>().enabled = true;
        car.GetComponent<Rigidbody>().isKinematic = false;
        HUD_Accelerate.Reset();
		car.SetActive(true);
        car.GetComponent<Rigidbody>().velocity = Vector3.zero;
		car.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		Destroy(gameObject);
		Destroy(this);
		hud.SetActive(true);
		radar.SetActive(true);
        LevelCore.ReturnClock();
	}

}
