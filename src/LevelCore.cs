/*
 * Runs one driving level. Start resets the shared static state (health, gear, checkpoint, clock
 * flags), gathers the HUD widgets and cameras, and leaves the level paused until StartClock runs.
 * The static wrappers route calls from other scripts through INSTANCE, so this component must have
 * started before any of them is used. The end, failure and pause screens each hide the driving
 * HUD, pause the clock and car, and stop the audio, while levelEnd and levelFailed keep the end
 * and failure screens from both appearing. Health drains each physics step and from impact damage,
 * and hitting zero opens the failure screen.
 */
using UnityEngine;
using System.Collections;
using GameAnalyticsSDK;

public class LevelCore : LevelSettings
{

	/// <summary>
	/// Assigned in Start, and every static method below dereferences it.
	/// </summary>
	public static LevelCore INSTANCE;
	
	public GameObject HUD;
	public GameObject player;
	/// <summary>
	/// The car the level began with, kept while a cargo prefab takes over so DelayResetPosition can
	/// bring it back.
	/// </summary>
	GameObject playerWithoutCargo;
	public GameObject playerPrefab;
	public Camera camera;
	public Camera conveyorCamera;
	/// <summary>
	/// The ghost hidden by ChangePlayer, reactivated when a reset to the start position discards
	/// the cargo player.
	/// </summary>
	GameObject ghostObject;
	
	public GameObject metaObject;
	MetaPoint meta;

	SmoothFollow camType1;
	ZoomCam camType2;
	TopCamera camType3;
	
	/// <summary>
	/// Health as a fraction from 1 (full) down to 0, shared statically with other scripts and reset
	/// to 1 in Start.
	/// </summary>
	public static float HEALTH = 1f;
	public static float SPEED = 1f;
	public static bool HEALTH_AUTO_DESTROY = true;
	
	HUD_SteerWheel hudSteerWheel;
	HUD_Accelerate hudAccelerate;
	HUD_Brake hudBreake;
	HUD_CamSwitch hudCam;
	HUD_Gearbox hudGearbox;
	HUD_EndLevel hudEndLevel;
	HUD_Failed hudFailedLevel;
	HUD_Pause hudPause;
	HUD_SettingsMenu hudSettings;
	HUD_Clock hudClock;
	HUD_Live hudLive;
	HUD_HealthBar hudHealth;
	
	public HUD fireHUD; // for fire truck
	
	LevelClock clock;
	SceneFadeInOut cameraFade;
	/// <summary>
	/// True after ChangePlayer, and cleared in Start and when a reset to the start position drops
	/// the cargo player.
	/// </summary>
	static bool cargoIsConnected = false;
	
	// 0 - Destroyed, 1 - Fire, 2 - Health,
	public static int FAIL_TYPE = 0;
	
	/// <summary>
	/// Gates both health methods, and since Start sets it false, health only changes once other
	/// code turns it on.
	/// </summary>
	public static bool HEALTH_ACTIVE = false;
	bool levelEnd = false;
	public AudioSource idleSound;
	bool levelFailed = false;
	/// <summary>
	/// Set true in Start along with the paused clock, then cleared by StartClock and ReturnLevel.
	/// </summary>
	public static bool PAUSE = false;
	/// <summary>
	/// Lets StartClock take effect once per level, and Start clears it.
	/// </summary>
	static bool CLOCK_ACTIVE = false;
	
	public static void ShowEndLevel()
	{
		INSTANCE.ShowEndScreen();
	}
	
	public static void ShowEndLevelForSeconds(float delay)
	{
		INSTANCE.StartCoroutine(INSTANCE.ShowEndScreenForSeconds(delay));
	}
	
	public static void ShowFailedLevel(Vector3 collisionPoint)
	{
		INSTANCE.ShowFailedScreen(collisionPoint);
	}
	
	/// <summary>
	/// Toggles on the pause HUD's visible flag, so a first call shows the pause screen and a second
	/// hides it and resumes the level.
	/// </summary>
	public static void ShowPause()
	{
		if(!INSTANCE.hudPause.visible){
			INSTANCE.ShowPauseScreen();
		}else{
			INSTANCE.HidePauseScreen();
		}
	}
	
	public static void Pause()
	{
		INSTANCE.PauseLevel();
	}
	
	public static void Return()
	{
		INSTANCE.ReturnLevel();
	}
	
	public static void HidePause()
	{
		INSTANCE.ReturnLevel();
	}
	
	/// <summary>
	/// Shows the end screen 1.5 seconds after being started as a coroutine.
	/// </summary>
	IEnumerator EndTimeTest()
	{
		yield return new WaitForSeconds(1.5f);
		LevelCore.ShowEndLevel();
	}

	void Start()
	{
		// Assigned first so the static wrappers work for anything Start triggers afterwards.
		INSTANCE = this;
		
		Car.GEAR_ID = 1;
		
		HEALTH = 1f;
		HEALTH_ACTIVE = false;
		cargoIsConnected = false;
		// Zeroing the checkpoint here makes the zero test below take the car's own start pose.
		CHECKPOINT_POSITION = new Vector3(0f, 0f, 0f);
		CHECKPOINT_ROTATION = new Vector3(0f, 0f, 0f);
		
		if(SoundClass.INSTANCE){
			SoundClass.INSTANCE.SetActiveObject(player);	
		}
		
		// In the editor with no level chosen, the level index comes from the loaded scene index
		// minus 2, so scene 5 gives level 3.
		if(Application.isEditor && CoreSettings.GetActiveLevel() == -1){
			CoreSettings.SetActiveLevel(Application.loadedLevel-2);
		}
		
		// Optional, because without an object at this path the field keeps its inspector value.
		if(GameObject.Find("Conveyor/ConveyorCamera"))
			conveyorCamera = GameObject.Find("Conveyor/ConveyorCamera").GetComponent<Camera>();
		
		CoreSettings.init();


		CLOCK_ACTIVE = false;
		GameSettings.LANDMINE_EXPLODE = false;
		GameSettings.INJURED_GRUNTS = false;
		Time.timeScale = 1;
		SoundClass.StartEngine();
		
		playerWithoutCargo = player;
		
		Car car = player.GetComponentInChildren(typeof(Car)) as Car;
		
		// The checkpoint was just zeroed, so this holds whenever a Car is found, and the
		// checkpoint starts at the car's start position and rotation.
		if(CHECKPOINT_POSITION == Vector3.zero && car){
			CHECKPOINT_POSITION = car.startPosition;
			CHECKPOINT_ROTATION = car.startRotation;
		}
		
		
		// Added to the parent object, so this object needs a parent transform.
		cameraFade = transform.parent.gameObject.AddComponent<SceneFadeInOut>();
		
		if(metaObject){
			meta = metaObject.GetComponent("MetaPoint") as MetaPoint;
		}
		

		hudSteerWheel = HUD.GetComponentInChildren<HUD_SteerWheel>();
		hudAccelerate = HUD.GetComponentInChildren<HUD_Accelerate>();
		hudBreake = HUD.GetComponentInChildren<HUD_Brake>();
		hudCam = HUD.GetComponentInChildren<HUD_CamSwitch>();
		camType1 = FindObjectOfType<SmoothFollow>();
		camType2 = FindObjectOfType<ZoomCam>();
		camType3 = FindObjectOfType<TopCamera>();
		hudGearbox = HUD.GetComponentInChildren<HUD_Gearbox>();
		hudEndLevel = HUD.GetComponent("HUD_EndLevel") as HUD_EndLevel;
		hudFailedLevel = HUD.GetComponent("HUD_Failed") as HUD_Failed;
		hudPause = HUD.GetComponent("HUD_Pause") as HUD_Pause;
		hudSettings = HUD.GetComponent("HUD_SettingsMenu") as HUD_SettingsMenu;
		hudClock = HUD.GetComponent("HUD_Clock") as HUD_Clock;
		hudHealth = HUD.GetComponent("HUD_HealthBar") as HUD_HealthBar;
		
		// HUD_Live and LevelClock are added at runtime rather than looked up, so each Start adds a
		// new component.
		hudLive = HUD.AddComponent<HUD_Live>();
		
		clock = gameObject.AddComponent<LevelClock>();
		// The level opens paused, and the clock runs only after StartClock or ReturnLevel.
		clock.pause = true;
		PAUSE = true;
		
		// Copies the gearbox HUD's current gear into the shared gear id, overriding the 1 set
		// above.
		SetGear(hudGearbox.getGear());
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	/// <summary>
	/// Lives reported by getLive, starting at 3.
	/// </summary>
	int live = 3;
	
	void FixedUpdate()
	{
		ChangeHealtClock();
	}
	
	
	IEnumerator ShowEndScreenForSeconds(float delay)
	{
		yield return new WaitForSeconds(delay);
		ShowEndScreen();
	}
	
	/// <summary>
	/// The guards stop a failed level from also ending, and make calls after the first return
	/// early, which matters because MetaPoint can call this every physics step.
	/// </summary>
	void ShowEndScreen()
	{
		if(levelFailed)
			return;
		
		if(levelEnd)
			return;
		
		PauseLevel();
		levelEnd = true;

		hudSteerWheel.visible = false;
		hudAccelerate.visible = false;
		hudBreake.visible = false;
		hudCam.visible = false;
		hudGearbox.visible = false;
		hudClock.visible = false;
		hudLive.visible = false;
		hudSettings.visible = false;
		hudHealth.visible = false;

		if(fireHUD){
			fireHUD.HideControllers();
		}
		
		hudEndLevel.Show();
		
		SoundClass.StopEngine();
		SoundClass.StopCarSiren();

		
		// Sends an analytics design event named with the active level index, carrying the clock
		// time as its value.
		GameAnalytics.NewDesignEvent("Level Complete " + CoreSettings.GetActiveLevel() + ": ", LevelClock.GetTime());

	}
	
	/// <summary>
	/// True once the end or failure screen has started, and DelayResetPosition is where levelFailed
	/// is cleared again.
	/// </summary>
	public static bool IsScreenDisplay()
	{
		if(INSTANCE.levelEnd)
			return true;
		if(INSTANCE.levelFailed)
			return true;
		
		return false;
	}
	
	void ShowFailedScreen(Vector3 collisionPoint)
	{
		
		if(levelFailed)
			return;
		
		if(levelEnd)
			return;
		
		if(levelFailed)
			return;
		// Set before any other work, so a second failure from health drain or damage during the
		// delay is ignored.
		levelFailed = true;
		
		// The crash sound is skipped when INJURED_GRUNTS is set.
		if(!GameSettings.INJURED_GRUNTS){
			SoundClass.PlayCrash();
		}
		
		
		hudSteerWheel.visible = false;
		hudAccelerate.visible = false;
		hudBreake.visible = false;
		hudCam.visible = false;
		hudGearbox.visible = false;
		hudClock.visible = false;
		hudLive.visible = false;
		hudSettings.visible = false;
		hudHealth.visible = false;
		
		if(fireHUD){
			fireHUD.HideControllers();
		}
		
		Pause();

		SoundClass.StopEngine();
		SoundClass.StopCarSiren();
		
		StartCoroutine(DelayShowFailedScreen());
	}
	
	/// <summary>
	/// Waits 2 seconds when both the landmine and medical car flags are set and then pauses the
	/// car, which PauseLevel skipped in that case; otherwise it waits 1.5 seconds.
	/// </summary>
	IEnumerator DelayShowFailedScreen()
	{
		if(GameSettings.LANDMINE_EXPLODE && GameSettings.MEDICAL_CAR){
			yield return new WaitForSeconds(2f);
			
			// Looks the car up by the object name "Car", so a scene without that object throws
			// here.
			CarController car = GameObject.Find("Car").GetComponent<CarController>();
			car.Pause();
		}else{
			yield return new WaitForSeconds(1.5f);
		}
		
		hudFailedLevel.Show();
	}
	
	/// <summary>
	/// Reverses the HUD changes made by ShowFailedScreen and resumes the level, but leaves
	/// levelFailed set.
	/// </summary>
	void HideFailedScreen()
	{
		hudFailedLevel.Hide();

		hudSteerWheel.visible = true;
		hudAccelerate.visible = true;
		hudBreake.visible = true;
		hudCam.visible = true;
		hudGearbox.visible = true;
		hudClock.visible = true;
		hudLive.visible = true;
		hudHealth.visible = true;
		
		Return();
	}
	
	/// <summary>
	/// Unlike the end and failure screens, pausing leaves levelEnd and levelFailed untouched and
	/// does not hide the settings menu.
	/// </summary>
	void ShowPauseScreen()
	{
		hudSteerWheel.visible = false;
		hudAccelerate.visible = false;
		hudBreake.visible = false;
		hudCam.visible = false;
		hudGearbox.visible = false;
		hudClock.visible = false;
		hudLive.visible = false;
		hudHealth.visible = false;
		
		hudPause.Show();
		
		Pause();
		
		if(fireHUD){
			fireHUD.HideControllers();
		}
		
	}
	
	void HidePauseScreen()
	{
		hudSteerWheel.visible = true;
		hudAccelerate.visible = true;
		hudBreake.visible = true;
		hudCam.visible = true;
		hudGearbox.visible = true;
		hudClock.visible = true;
		hudLive.visible = true;
		// The health bar is shown through the static HUD_HealthBar.Show rather than the instance
		// field.
		HUD_HealthBar.Show();

		hudPause.Hide();
		
		Return();
		
		if(fireHUD){
			fireHUD.ResumeControllers();
		}
	}
	
	void PauseLevel()
	{
		clock.pause = true;
		PAUSE = true;
		
		// With the landmine and medical car flags both set, the car is left running here, and
		// DelayShowFailedScreen pauses it after its 2-second wait.
		if(GameSettings.LANDMINE_EXPLODE && GameSettings.MEDICAL_CAR){
			
		}else{
			CarController car = GameObject.Find("Car").GetComponent<CarController>();
			car.Pause();
		}
		StopAudio();
	}
	
	void ReturnLevel()
	{
		// The clock resumes only while LevelClock.GetTime is above zero, but PAUSE is cleared
		// either way.
		if(LevelClock.GetTime() > 0)
			clock.pause = false;
		PAUSE = false;
		CarController car = GameObject.Find("Car").GetComponent<CarController>();
		car.Resume();
		ResumeAudio();
	}
	
	void PauseCargo()
	{
		// Acts on every active Cargo in the scene at the moment of the call.
		Cargo[] cargos = FindObjectsOfType(typeof(Cargo)) as Cargo[];
		foreach(Cargo cargo in cargos) {
			cargo.Pause();
		}
	}
	
	void ResumeCargo()
	{
		Cargo[] cargos = FindObjectsOfType(typeof(Cargo)) as Cargo[];
		foreach(Cargo cargo in cargos) {
			cargo.Resume();
		}
	}
	
	void PauseWagon()
	{
		Wagon[] wagons = FindObjectsOfType(typeof(Wagon)) as Wagon[];
		foreach(Wagon wagon in wagons) {
			wagon.Pause();
		}
	}
	
	void ResumeWagon()
	{
		Wagon[] wagons = FindObjectsOfType(typeof(Wagon)) as Wagon[];
		foreach(Wagon wagon in wagons) {
			wagon.Resume();
		}
	}
	
	/// <summary>
	/// Only the first call in a level starts the clock, and later calls return until Start clears
	/// CLOCK_ACTIVE.
	/// </summary>
	public static void StartClock()
	{
		if(CLOCK_ACTIVE)
			return;
		
		CLOCK_ACTIVE = true;
		INSTANCE.clock.pause = false;
		
		PAUSE = false;
	}
	
	/// <summary>
	/// Spawns the cargo-carrying prefab at the ghost's pose, hides the ghost and parks the old car
	/// 50 units below the origin with physics frozen, keeping it for a later reset to the start.
	/// </summary>
	public static void ChangePlayer(GameObject ghost)
	{
		INSTANCE.ghostObject = ghost;
		ghost.SetActive(false);
		
		GameObject newPlayer = Instantiate(INSTANCE.playerPrefab, ghost.transform.position, ghost.transform.rotation);
		
		Car carOld = INSTANCE.player.GetComponentInChildren(typeof(Car)) as Car;
		carOld.enabled = false;
		carOld.transform.position = new Vector3(0, -50, 0);
		// Making the old rigidbody kinematic keeps the parked car from falling away from where it
		// was moved.
		INSTANCE.player.GetComponentInChildren<Rigidbody>().isKinematic = true;

		Car carNew = newPlayer.GetComponentInChildren(typeof(Car)) as Car;
		carNew.enabled = true;
				   
		INSTANCE.player = newPlayer;
		
   	   	// The goal marker and all three cameras are re-pointed so they follow the new player.
   	   	INSTANCE.ChangeMetaCar(INSTANCE.player);
		INSTANCE.ChangeCameraTarget(INSTANCE.player);

		
		SoundClass.PlayConnect();
		
		// Tells DelayResetPosition that the cargo player must be handled on reset.
		cargoIsConnected = true;
		
		
	}
	
	/// <summary>
	/// Prefers a child named PlayerCar as the target and falls back to the root object, setting all
	/// three camera types so switching views keeps the same target.
	/// </summary>
	void ChangeCameraTarget(GameObject playerObject)
	{
		GameObject playerCar = getChildGameObject(playerObject, "PlayerCar");
		if(playerCar){
			camType1.target = playerCar.transform;
			camType2.target = playerCar.transform;
			camType3.target = playerCar.transform;
		}else{
			camType1.target = playerObject.transform;
			camType2.target = playerObject.transform;
			camType3.target = playerObject.transform;
		}
	}
	
	void ChangeMetaCar(GameObject playerObject)
	{
		GameObject playerCar = getChildGameObject(playerObject, "PlayerCar");
		// Uses the same PlayerCar lookup as the cameras, and meta stays null when no metaObject
		// was assigned.
		if(!playerCar)
			playerCar = playerObject;
		
		if(meta)
			meta.car = playerCar;
	}
	
	/// <summary>
	/// Checks fromGameObject itself and its active descendants, and returns the first one whose
	/// name matches exactly, or null.
	/// </summary>
	public static GameObject getChildGameObject(GameObject fromGameObject, string withName) {
        Transform[] children = fromGameObject.GetComponentsInChildren<Transform>();
        foreach (Transform child in children) if (child.gameObject.name == withName) return child.gameObject;
        return null;
    }
	
	public static void SetGear(int id)
	{
		Car.GEAR_ID = id;
	}
	
	public static int getLive()
	{
		return INSTANCE.live;
	}
	
	/// <summary>
	/// Swaps which camera renders, so conveyorCamera must be set, either in the inspector or by the
	/// lookup in Start.
	/// </summary>
	public static void ActiveConveyorCamera()
	{
		INSTANCE.camera.enabled = false;
		INSTANCE.conveyorCamera.enabled = true;
	}
	
	public static void ActiveTruckCamera()
	{
		INSTANCE.camera.enabled = true;
		INSTANCE.conveyorCamera.enabled = false;
	}
	
	public static void OpenCloseTop()
	{
		Car car = INSTANCE.player.GetComponentInChildren(typeof(Car)) as Car;
		car.OpenCloseTop();
	}
	
	/// <summary>
	/// Hits of 5 or less are ignored. Above half health damage costs damage/150, below it
	/// damage/300; a hit of 30 costs 0.2, then 0.1.
	/// </summary>
	public static void ChangeHealt(float damage)
	{
		// Returns early while health is inactive or already used up, so a level that has run out
		// of health is not failed again.
		if(!HEALTH_ACTIVE)
			return;
		
		if(HEALTH <= 0f)
			return;

		if(damage > 5f){	
			if(HEALTH > 0.5f){
				HEALTH -= damage/50f/3f;
			}else{
				HEALTH -= damage/100f/3f;
			}
		}
		
		Debug.Log("demage " + damage + "  " + HEALTH);
		
		// Clamps health to 0 and records fail type 0 (destroyed) before showing the failure
		// screen.
		if(HEALTH <= 0f){
			HEALTH = 0;
			FAIL_TYPE = 0;
			INSTANCE.ShowFailedScreen(Vector3.zero);
		}
	}
	
	/// <summary>
	/// Drains 0.0001 each physics step while the clock runs. At Unity's default 0.02-second step
	/// that is 0.005 per second, so full health lasts about 200 seconds. Values above 1 also stop
	/// the drain.
	/// </summary>
	public static void ChangeHealtClock()
	{
		if(HEALTH <= 0.0f || HEALTH > 1f || !HEALTH_ACTIVE || !HEALTH_AUTO_DESTROY)
			return;
		
		if(INSTANCE.clock.pause)
			return;
		
		HEALTH -= 0.0001f;
		
		if(HEALTH <= 0f){
			HEALTH = 0;
			// Fail type 2 records that health ran out over time.
			FAIL_TYPE = 2;
			INSTANCE.ShowFailedScreen(Vector3.zero);
		}
	}
	
	static void StopAudio()
	{
		INSTANCE.idleSound.enabled = false;
		SoundClass.StopCarSiren();
	}
	
	static void ResumeAudio()
	{
		// The siren restarts only when the stored "sirenEnabled" preference is true, which is the
		// default when it is unset.
		if(PlayerPrefsX.GetBool("sirenEnabled", true)){
			SoundClass.StartCarSiren();
		}
		INSTANCE.idleSound.enabled = true;
	}

	/// <summary>
	/// Waits half a second, then clears levelFailed and puts a player car back at the checkpoint
	/// with cameras, goal marker and conveyor reset.
	/// </summary>
	IEnumerator DelayResetPosition()
	{
		yield return new WaitForSeconds(0.5f);
		
		levelFailed = false;
		
		// When the checkpoint is still the original car's start position, the cargo player is
		// destroyed and the ghost reappears, so the cargo pickup starts over.
		if(cargoIsConnected && CHECKPOINT_POSITION == playerWithoutCargo.GetComponent<Car>().startPosition){
			cargoIsConnected = false;
			Destroy(LevelCore.INSTANCE.player);
			
			if(ghostObject)
				ghostObject.SetActive(true);
		}
		
		// If cargo stays connected because a later checkpoint was set, a new prefab replaces the
		// current player. Otherwise the original car returns at checkpoint x and z, at y -0.6,
		// with its rigidbody unfrozen.
		if(cargoIsConnected){
			Destroy(LevelCore.INSTANCE.player);
			
			player = GameObject.Instantiate(LevelCore.INSTANCE.playerPrefab);
		}else{
			player = playerWithoutCargo;
			player.transform.position = new Vector3(LevelCore.CHECKPOINT_POSITION.x, -0.6f, LevelCore.CHECKPOINT_POSITION.z);
			player.GetComponentInChildren<Rigidbody>().isKinematic = false;
		}

		
		Car car = player.GetComponentInChildren(typeof(Car)) as Car;
		car.enabled = true;
		
		LevelCore.INSTANCE.player = player;
		
		LevelCore.INSTANCE.ChangeMetaCar(LevelCore.INSTANCE.player);
		LevelCore.INSTANCE.ChangeCameraTarget(LevelCore.INSTANCE.player);

		
		car = player.GetComponentInChildren(typeof(Car)) as Car;
		
		// Either way the player then takes the checkpoint x, z and rotation, keeping its current
		// height.
		player.transform.position = new Vector3(LevelCore.CHECKPOINT_POSITION.x, player.transform.position.y, LevelCore.CHECKPOINT_POSITION.z);
		player.transform.localEulerAngles = LevelCore.CHECKPOINT_ROTATION;
		GameObject areaObject = getChildGameObject(gameObject, "PlayerCar");
		
		// Snaps every camera to the new target instead of letting it glide from the old position.
		camType1.FastShow();
		camType2.FastShow();
		camType3.FastShow();
		
		car = player.GetComponentInChildren(typeof(Car)) as Car;
		car.Resume();
		car.resetRingbody();
		
		Conveyor.Reset();
	}
	
	
	
	/// <summary>
	/// Static so it persists between calls, zeroed in Start and moved by SetCheckPoint.
	/// </summary>
	static Vector3 CHECKPOINT_POSITION;
	static Vector3 CHECKPOINT_ROTATION;
	
	public static void SetCheckPoint(Vector3 position, Vector3 rotation)
	{
		CHECKPOINT_POSITION = position;
		CHECKPOINT_ROTATION = rotation;
	}
	
	public static void PauseClock()
	{
		INSTANCE.clock.pause = true;
	}
	
	public static void ReturnClock()
	{
		INSTANCE.clock.pause = false;
	}
}
