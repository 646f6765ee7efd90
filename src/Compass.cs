/*
 * Points a compass object toward the car's current checkpoint and drives the checkpoint sequence
 * of a level. Start picks a waypoint set by level, or in time trial gathers waypoints from many
 * sets. It optionally reverses the set, places the parent car at the first waypoint and spawns the
 * first checkpoint. Each SetNextWeyPoint call advances activeWeypointId, logs an analytics event
 * and spawns the next checkpoint, super checkpoint or finish marker. Regular markers get a
 * Waypoint component holding this compass, and going past the last index ends the level.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class Compass : MonoBehaviour {

	public bool isTaxi;
	public string name;
	public int levelId = -1;
    public bool allSuperCheckpoints;
    public Camera cam;

    public bool autoRotation = true;
    public bool checkPointAutoRotation=true;
    public Transform[] activeWaypoint;
    public GameObject[] waypointArray;
    public GameObject waypoints;
    public GameObject checkpoint_prefab;
    public GameObject meta_prefab;
    public GameObject dust_storm_prefab;
    public GameObject[] super_checkpoint_prefab;
    public GameObject test;

    WaypointCircuit circuit;

    bool activeWaypointIsSuper;
    public bool inverted = true;
    public RadarTarget radar; 



    public bool isCustomStartPosition;
    public Vector3 startPosition;
    public Vector3 startRotation;
    // Use this for initialization
    void Start () {
        if(GameSettings.TIME_TRIAL)
        {
            InitFree();
            return;
        }
        if (CoreSettings.GetActiveLevel()==-1)
        { 
            waypoints = waypointArray[0];
        }
        else
        {
            waypoints = waypointArray[CoreSettings.GetActiveLevel()];
        }
        

        // levelId is set one-based in the inspector. The default -1 becomes -2 and keeps the
        // level's set, while 3 becomes 2 and overrides it with waypointArray[2].
        levelId--;
        if (levelId > -1 && levelId < waypointArray.Length)
        {
			waypoints = waypointArray [levelId];
		}
       
        waypoints.SetActive (true);
		// The set is activated first because GetComponentInChildren skips inactive objects by
		// default.
		circuit = waypoints.GetComponentInChildren<WaypointCircuit> ();
        activeWaypoint = circuit.Waypoints;
        
        // Reverses the circuit so the car drives it backwards: waypoints A, B, C become C, B, A.
        if (inverted)
        {
            int count = activeWaypoint.Length;
            Transform[] reversed = new Transform[count];
            for (int i = 0; i < count; i++)
            {
                reversed[i] = activeWaypoint[count - 1 - i];
            }
            activeWaypoint = reversed;
        }

        // Order matters: the car is placed at waypoint 0 before SetNextWeyPoint moves
        // activeWeypointId from 0 to 1 and spawns the first checkpoint there.
        SetStartPosition();
        HideCheckpoints();
        SetNextWeyPoint();
        if (GameSettings.MEDICAL_CAR)
        {
            AddMedicalTent();
            AddMedicopter();
        }
        SetRadarPoints();
    }

    void SetRadarPoints()
    {
        // Needs at least two waypoints; the finish is the last entry.
        radar.target_point = activeWaypoint[1];
        radar.meta_point = activeWaypoint[activeWaypoint.Length-1];
    }
    void SetStartPosition()
    {
        // The car is the parent of this object, so the compass must sit directly under it.
        Transform car = gameObject.transform.parent.gameObject.transform;
        if (isCustomStartPosition)
        {
            car.position = startPosition;
            car.transform.localEulerAngles = startRotation;
        }
        else
        {
            car.position = activeWaypoint[0].gameObject.transform.position;
            if (autoRotation)
            {
                car.LookAt(activeWaypoint[1], cam.transform.up);
            }
            else
            {
                car.transform.localEulerAngles = new Vector3(0, activeWaypoint[0].gameObject.transform.localEulerAngles.y, 0);
            }
            // Keeps only the yaw, so the car starts level even when LookAt aimed it up or down a
            // slope.
            car.transform.localEulerAngles = new Vector3(0, car.transform.localEulerAngles.y, 0);
        }
    }

    void HideCheckpoints()
    {
        int n = activeWaypoint.Length;
        // Starts at 1 so the start waypoint keeps its renderer.
        for (int i = 1; i < n; i++)
        {
            Renderer r = activeWaypoint[i].gameObject.GetComponent<Renderer>();
            if (r)
            {
                r.enabled = false;
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
        // After the finish has been passed, activeWeypointId equals the array length, so this
        // return prevents an out-of-range read.
        if (activeWeypointId>=activeWaypoint.Length)
        {
            return;
        }
        gameObject.transform.LookAt(activeWaypoint[activeWeypointId],cam.transform.up);
        // Zeroes the roll that LookAt can leave when it aims around the camera's up axis.
        gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x, gameObject.transform.eulerAngles.y,0);
    }
    /// <summary>
    /// Index of the waypoint being driven to; it is 0 until the first SetNextWeyPoint call during
    /// setup.
    /// </summary>
    public int activeWeypointId = 0;
    public void SetNextWeyPoint()
    {
        Debug.Log("SetNextWeyPoint " + activeWeypointId+"   "+(activeWaypoint.Length-1));

        if (GameSettings.TIME_TRIAL)
        {
            // Every call adds 30 to the level clock, including the setup call from InitFree.
            LevelClock.AddExtraTime(30);
        }
        activeWeypointId++;
        // Names the checkpoint just reached: the setup call moves the id to 1 and reports
        // checkpoint 0.
        string eventName = "Level " + CoreSettings.GetActiveLevel() + " check point " + (activeWeypointId - 1);
        GameAnalytics.NewDesignEvent(eventName, LevelClock.GetTime());
        // With five waypoints the ids run from 1 to 4. The call made when the finish at index 4 is
        // reached raises the id to 5 and ends the level.
        if (activeWeypointId > activeWaypoint.Length-1)
        {
            Debug.Log("ShowEndLevel " + activeWaypoint+gameObject.name);
            LevelCore.ShowEndLevel();
            return;
        }
        
        // Skips the setup call, so the star sound plays only for checkpoints actually reached. In
        // 4x4Taxi it is also skipped when the checkpoint just reached was super, because the flag
        // still describes that checkpoint at this point.
        if (activeWeypointId>1)
        {
            if (GameSettings.getGameName() != "4x4Taxi" || !activeWaypointIsSuper)
            {
                SoundClass.PlayStar(0.0f);
            }
        }
        // The last waypoint gets the finish marker, with a Waypoint callback, instead of a
        // checkpoint.
        if (activeWeypointId == activeWaypoint.Length-1)
            {
            test = Instantiate(meta_prefab, activeWaypoint[activeWeypointId].gameObject.transform.position, activeWaypoint[activeWeypointId].gameObject.transform.rotation);
            Waypoint waypoint;
                waypoint = test.AddComponent<Waypoint>();
                waypoint.compass = this;

            ///end radar part
            radar.ShowMetaPoint();
        }
        else
        if (GameSettings.TIME_TRIAL)
        {
            // Time trial alternates: odd ids get a super checkpoint facing back toward the
            // previous waypoint, and even ids get a meta_prefab marker with a Waypoint callback.
            // In this mode levelId was never decremented, and Mathf.Max keeps the prefab index at
            // 0 or above, so -1 selects index 0.
            if ((activeWeypointId%2) == 1)
            {
                test = Instantiate(super_checkpoint_prefab[Mathf.Max(levelId - 1, 0)], activeWaypoint[activeWeypointId].gameObject.transform.position, activeWaypoint[activeWeypointId].gameObject.transform.rotation);
                test.SetActive(true);
                test.gameObject.transform.LookAt(activeWaypoint[activeWeypointId - 1], cam.transform.up);
            }
            else
            {
                test = Instantiate(meta_prefab, activeWaypoint[activeWeypointId].gameObject.transform.position, activeWaypoint[activeWeypointId].gameObject.transform.rotation);
                Waypoint waypoint;
                waypoint = test.AddComponent<Waypoint>();
                waypoint.compass = this;

                
            }
        }
        else
        if (GameSettings.MEDICAL_CAR)
        {
            
            int activeLevel = CoreSettings.GetActiveLevel();
           
            if (activeLevel<0)
            {
                activeLevel = 0;
            }
            // medicalSuperPointId holds one super checkpoint index per level; activeLevel is
            // clamped so the array is indexed from 0.
            if (medicalSuperPointId[activeLevel] == activeWeypointId || allSuperCheckpoints)
            {
               
                if (allSuperCheckpoints)
                {
                    test = Instantiate(super_checkpoint_prefab[activeLevel], activeWaypoint[activeWeypointId].gameObject.transform.position, activeWaypoint[activeWeypointId].gameObject.transform.rotation);
                }
                else
                {
                  
                    print("TEST "+activeLevel);
                    test = Instantiate(super_checkpoint_prefab[activeLevel], activeWaypoint[activeWeypointId].gameObject.transform.position, activeWaypoint[activeWeypointId].gameObject.transform.rotation);
                }
                test.SetActive(true);
                // Turns the super checkpoint back toward the previous waypoint and keeps only its
                // yaw. Super checkpoints get no Waypoint component in this branch.
                if (autoRotation&&checkPointAutoRotation)
                {
                    test.gameObject.transform.LookAt(activeWaypoint[activeWeypointId - 1], cam.transform.up);
                    test.gameObject.transform.localEulerAngles = new Vector3(0,test.gameObject.transform.localEulerAngles.y,0);
                }
                activeWaypointIsSuper = true;
            }
            else
            {
                test = Instantiate(checkpoint_prefab, activeWaypoint[activeWeypointId].gameObject.transform.position, activeWaypoint[activeWeypointId].gameObject.transform.rotation);
                Waypoint waypoint;
                waypoint = test.AddComponent<Waypoint>();
                waypoint.compass = this;
                activeWaypointIsSuper = false;
            }
            // Only the medical mode moves the radar target along with each checkpoint.
            radar.target_point = activeWaypoint[activeWeypointId];
            radar.ShowTargetPoint();
        }
        else
        {
            test = Instantiate(checkpoint_prefab, activeWaypoint[activeWeypointId].gameObject.transform.position, activeWaypoint[activeWeypointId].gameObject.transform.rotation);
            Waypoint waypoint;
            waypoint = test.AddComponent<Waypoint>();
            waypoint.compass = this;
            activeWaypointIsSuper = false;
        }
    }

    public Transform[] medicalSuperPointPosition;
    public int[] medicalSuperPointId;
    public Transform[] medicalTentPosition;
    public Transform[] medicopterPosition;
    private void AddMedicalTent()
    {

        Transform tent = null;
        
        // Levels above 0 use their own slot, and a null slot leaves no tent; level 0 uses slot 0.
        if (CoreSettings.GetActiveLevel() > 0)
        {
            if (medicalTentPosition[CoreSettings.GetActiveLevel()])
            {
                tent = medicalTentPosition[CoreSettings.GetActiveLevel()];
            }
        }
        else
        {
            tent = medicalTentPosition[0];
        }
        if (tent)
        {
            tent.gameObject.SetActive(true);
        }
    }

    private void AddMedicopter()
    {
        

        Transform medicopter = null;
        if(CoreSettings.GetActiveLevel()>0)
        {
            medicopter = medicopterPosition[CoreSettings.GetActiveLevel()];
        }
        else
        {
            medicopter = medicopterPosition[0];
        }
        // A null slot shows no medicopter.
        if (medicopter)
        {
            medicopter.gameObject.SetActive(true);
        }
    }
    private void AddDustStorm()
    {
        if (!dust_storm_prefab)
        {
            return;
        }
        int n = activeWaypoint.Length-1;
        // Random.Range with integer bounds excludes the upper bound. With six waypoints n is 5, so
        // the storm lands on index 0 to 4 and never on the finish.
        int rndId = Mathf.FloorToInt(Random.Range(0, n));
        GameObject dustStorm = Instantiate(dust_storm_prefab, activeWaypoint[rndId].gameObject.transform.position, activeWaypoint[rndId].gameObject.transform.rotation);
    }
    public Transform[] allFreeWaypoint;
    void InitFree()
    {
        // Fixed capacity of 85 slots: the even-indexed waypoints from all sets must fit, and any
        // unused slots stay null.
        allFreeWaypoint = new Transform[85]; 
        int nextFree = 0;
        // Reads sets 2 through 22, so waypointArray needs at least 23 entries.
        for (int i = 2; i < 23; i++)
        {
            waypoints = waypointArray[i];
            waypoints.SetActive(true);
            int waypointCount= waypoints.GetComponentInChildren<WaypointCircuit>().Waypoints.Length;
            for (int j = 0; j < waypointCount; j++)
            {
                // Takes every other waypoint: a set of seven contributes indices 0, 2, 4 and 6.
                if(j%2==0)
                {
                    allFreeWaypoint[nextFree] = waypoints.GetComponentInChildren<WaypointCircuit>().Waypoints[j].gameObject.transform;
                    nextFree++;
                }
            }
            // Each set is shown only while its waypoints are being read.
            waypoints.SetActive(false);
        }

        activeWaypoint = allFreeWaypoint;

        SetStartPosition();
        HideCheckpoints();
        SetNextWeyPoint();
    }
    void CreateLineRenderer()
    {
        int n = activeWaypoint.Length;
        // Creates one cube with a LineRenderer per segment, so n waypoints give n-1 lines, each
        // from waypoint i to i+1.
        for (int i = 0; i < n-1; i++)
        {
            GameObject myLine = GameObject.CreatePrimitive(PrimitiveType.Cube);
            LineRenderer lr = myLine.AddComponent<LineRenderer>();
            lr.SetPosition(0, activeWaypoint[i].position);
            lr.SetPosition(1, activeWaypoint[i+1].position);
        }
    }
}
