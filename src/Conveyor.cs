/*
 * Unloads cargo from a truck onto a conveyor. Each physics step it checks whether two truck
 * markers are within 0.8 units of two conveyor markers. After delayTarget aligned steps in a row
 * it blocks the truck, switches the camera and pushes the cargo, and from then on it keeps pushing
 * any object named Cargo that touches it. ConveyorCheckpoint reports each arriving cargo through
 * CargoDetect; the third report shows the HUD and frees the truck. The static Reset puts the cargo
 * back on the truck through the last started instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class Conveyor : MonoBehaviour {

	public GameObject truckFrontCheckPoint;
	public GameObject truckBackCheckPoint;
	public GameObject frontCheckPoint;
	public GameObject backCheckPoint;
    int delay = 0;
    float speed = 0;
    public bool test;
    public bool isActive;
    public Car truck;
    public GameObject truckTop;
    /// <summary>
    /// Has room for five, but only the first count entries are filled and used.
    /// </summary>
    private GameObject[] cargoObjects = new GameObject[5];
    public GameObject cargoPrefab;
    int count=3;
    HUD_Dump hud;
    /// <summary>
    /// Number of consecutive aligned physics steps needed; 20 steps at a 0.02 s fixed step is 0.4
    /// s.
    /// </summary>
    public int delayTarget = 20;
    static Conveyor INSTANCE;

    // Use this for initialization
    void Start () {
        INSTANCE = this;
        hud = gameObject.GetComponent<HUD_Dump>();
        // The HUD stays hidden until all cargo has arrived.
        hud.visible = false;
        truckTop = GameObject.Find("Truck/Truck/truck_top");
        CreateCargo();
        if (isActive)
        {
        ResetCargo();
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
	void CreateCargo()
	{
		for(int i=0;i< count;i++)
		{
			GameObject cargo = Instantiate(cargoPrefab);
			// The name "Cargo" is what OnCollisionStay and ConveyorCheckpoint match on.
			cargo.name = "Cargo";
			// Each cargo is placed in the parent's local space at x 0, 2 and 4 with y 3.25, then
			// unparented while keeping that world pose.
			cargo.transform.parent = transform.parent;
			cargo.transform.localPosition = new Vector3(i*2,3.25f,0);
			cargo.transform.parent = null;
			cargo.AddComponent<Cargo>();
			cargoObjects[i] = cargo;
		}
	}
	void FixedUpdate() {
        // Once active the check stops, and speed keeps the 200 set on the triggering step, so
        // later contacts keep pushing.
        if (isActive)
        {
            return;
        }
        if (!truckFrontCheckPoint|| !truckBackCheckPoint || !frontCheckPoint || !backCheckPoint)
        {
            return;
        }
        float distFront = Vector3.Distance(truckFrontCheckPoint.transform.position,frontCheckPoint.transform.position);
        float distBack = Vector3.Distance(truckBackCheckPoint.transform.position, backCheckPoint.transform.position);
        test = false;
        speed = 0;
        if (distFront < 0.8f && distBack < 0.8f)
        {
            // Any misaligned step resets delay, so the count requires consecutive aligned steps.
            delay++;
            if(delay< delayTarget)
            {
                return;
            }
            test = true;
            speed = 200;
            RunCargo();
            isActive = true;
            truck.BlockCar();
            LevelCore.ActiveConveyorCamera();
        }
        else
        {
            delay = 0;
        }
    }

    void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.name != "Cargo")
        {
            return;
        }
        // Before activation speed is 0, so touching cargo is held still. Afterwards,
        // Time.deltaTime returns the fixed step inside physics callbacks, giving 200 × 0.02 = 4
        // units per second along the conveyor's forward axis.
        float step = speed * Time.deltaTime;
        Rigidbody cargoBody = collision.gameObject.GetComponent<Rigidbody>();
        cargoBody.velocity = step * transform.forward;
    }

    void RunCargo()
    {
        for(int i=0;i<count;i++)
        {
            GameObject cargo = cargoObjects[i];
            float step = speed * Time.deltaTime;
            Rigidbody cargoBody = cargo.GetComponent<Rigidbody>();
            cargoBody.velocity = step * transform.forward;
        }
    }
    int detectCount=0;
    public void CargoDetect()
    {
        detectCount++;
        // Fires exactly on the count-th report; further reports do nothing.
        if (detectCount == count)
        {
            hud.visible = true;
            truck.UnlockCar();
            LevelCore.ActiveTruckCamera();
        }
    }
    public static void Reset()
    {
        if (INSTANCE)
        {
            // Cargo is reset only after the conveyor has started.
            if (!INSTANCE.isActive)
            {
                return;
            }
            INSTANCE.ResetCargo();
        }
    }
    public void ResetCargo()
    {
        // Each cargo gets a fixed pose relative to the truck top's parent and is then unparented.
        // Velocities are zeroed so earlier motion does not carry over.
        GameObject cargo = cargoObjects[0];
        cargo.GetComponent<Rigidbody>().velocity = Vector3.zero;
        cargo.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        cargo.transform.parent = truckTop.transform.parent;
        cargo.transform.localPosition = new Vector3(-0.283478f, 0.4395876f, -0.01264419f);
        cargo.transform.localEulerAngles = new Vector3(318.8863f, 147.5097f, 322.003f);
        cargo.transform.parent = null;
        cargo = cargoObjects[1];
        cargo.GetComponent<Rigidbody>().velocity = Vector3.zero;
        cargo.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        cargo.transform.parent = truckTop.transform.parent;
        cargo.transform.localPosition = new Vector3(0.2126064f, 0.3193999f, -0.02504677f);
        cargo.transform.localEulerAngles = new Vector3(349.958f, 166.2262f, 116.7246f);
        cargo.transform.parent = null;
        cargo = cargoObjects[2];
        cargo.GetComponent<Rigidbody>().velocity = Vector3.zero;
        cargo.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        cargo.transform.parent = truckTop.transform.parent;
        cargo.transform.localPosition = new Vector3(0.08277943f, 0.42336673f, -0.4989455f);
        cargo.transform.localEulerAngles = new Vector3(283.9005f, 142.9592f, 173.0439f);
        cargo.transform.parent = null;
    }
}
