/*
 * Spawns and tracks one waiting passenger beside the road. CreateWaitingClient refuses while the
 * static count is 1. Otherwise, CreateClientObject, unless respawn is locked or the car status
 * check fails, raises the count and instantiates the client prefab under the detector on a
 * randomly chosen roadside; UpdatePosition may then move it. The destroy methods lower the count,
 * and DestroyAllClients resets it to zero. SetClientOnMeta hands a picked-up client to the meta
 * detector and starts the fare.
 */
using UnityEngine;

public class City2017ClientMenager : MonoBehaviour
{
    /// <summary>
    /// The client most recently placed or picked up; DestroyClient and ClientFail clear it.
    /// </summary>
    [SerializeField] private GameObject activeClient;
    [SerializeField] private GameObject car;
    [SerializeField] private Transform carHandTarget;
    [SerializeField] private GameObject traffic;
    /// <summary>
    /// Kept so UpdatePosition can read the road type of the detector the client was placed on.
    /// </summary>
    private GameObject activeDetector;

    //client limit
    private static int waitingClientCount;

    private static City2017ClientMenager INSTANCE; //singleton variable
    // Start is called before the first frame update
    void Start()
    {
        //singleton variable
        INSTANCE = this; //singleton variable
    }

    /// <summary>
    /// Returns false when a client is already waiting. The count goes up only when
    /// CreateClientObject places a client.
    /// </summary>
    public static bool CreateWaitingClient(GameObject detector)
    {
        if (waitingClientCount == 1)
            return false;
        Debug.Log("CreateWaitingClient 2");
        
        // True does not mean a client was placed: CreateClientObject may return early on the
        // respawn lock or car status.
        INSTANCE.CreateClientObject(detector);

        return true;
    }

    public static void DestroyWaitingClient(GameObject detector)
    {
        Debug.Log("DestroyWaitingClient");
        // The object destroyed is the detector passed in, not activeClient.
        waitingClientCount--;
        Destroy(detector);
        detector = null;
    }

    
    private void CreateClientObject(GameObject detector)
    {
        // Both checks come before the increment, so a rejected call leaves the count unchanged.
        if (City2017CarRespawn.IsLocked()) return;
        if (!City2017GameplayMenager.GetCarStatus()) return;
        waitingClientCount++;


        activeDetector = detector;

        bool isFourLine = activeDetector.GetComponentInParent<City2017TrafficLineGenerator>().isFourLine;

        GameObject newClient = Instantiate(City2017TrafficManager.GetClientPrefab());
        newClient.transform.parent = detector.transform;
        // A positive value in [-100, 100] puts the client at x -5.67 facing 180°; otherwise x 5.67
        // on a four-line road or 0.75 on a two-line road, facing 0°.
        float side = UnityEngine.Random.Range(-100f, 100f);
        if (side > 0f)
        {
            newClient.transform.localPosition = new Vector3(-5.67f, 0.11f, 0);
            newClient.transform.localEulerAngles = new Vector3(0, 180f, 0);
        } else
        {
            if (isFourLine)
            {
                newClient.transform.localPosition = new Vector3(5.67f, 0.11f, 0);
            } else
            {
                newClient.transform.localPosition = new Vector3(0.75f, 0.11f, 0);
            }
            newClient.transform.localEulerAngles = new Vector3(0f, 0, 0);
        }

        activeClient = newClient;
        newClient.SetActive(true);
        UpdatePosition();
    }

    public void SetClientOnMeta(GameObject client)
    {
        Debug.Log("SetClientOnMeta: " + client.name);
        activeClient = client;
        
        City2017TrafficDetector meta = City2017TrafficManager.GetClientMeta();
        meta.SetClientMeta(activeClient);

        // The fare starts from the passenger's spot position before the meta position follows the
        // current GPS route.
        City2017GameCore.StartFare(activeClient.GetComponent<City2017Passenger>().spot.transform.position);

        meta.UpdateMetaPosition(City2017GPSRoute.GetRoute());
    }

    public void DestroyClient()
    {
        if (activeClient)
        {
            // The count is lowered only when a client exists, so repeated calls do not lower it
            // again.
            waitingClientCount--;
            Destroy(activeClient);
            activeClient = null;
        }
    }

    public void ClientFail()
    {
        if (activeClient)
        {
            waitingClientCount--;
            Destroy(activeClient);
            activeClient = null;
        }
    }

    private Vector3 GetEnterPoint(GameObject shoulder)
    {
        // Setting the parent keeps the cube's world position, so its local position is the car's
        // position in the shoulder's space.
        GameObject point = GameObject.CreatePrimitive(PrimitiveType.Cube);
        point.transform.position = car.transform.position;
        point.transform.parent = shoulder.transform;
        Vector3 result = new Vector3(point.transform.localPosition.x, point.transform.localPosition.y, point.transform.localPosition.z);
        Destroy(point);
        return result;
    }

    public static int GetWaitingClientCount()
    {
        return waitingClientCount;
    }

    private void UpdatePosition()
    {
        Vector2 carPos = new Vector2(car.transform.position.x, car.transform.position.z);
        GameObject lookHelper = GameObject.CreatePrimitive(PrimitiveType.Cube);
        lookHelper.transform.parent = activeClient.transform;
        lookHelper.transform.localPosition = Vector3.zero;
        lookHelper.transform.localEulerAngles = Vector3.zero;
        // The helper turns toward the car on the horizontal plane, so its local yaw is the car's
        // bearing from the client's facing.
        lookHelper.transform.LookAt(new Vector3(carPos.x, lookHelper.transform.position.y, carPos.y), Vector3.up);
        Vector2 clientPos = new Vector2(activeClient.transform.position.x, activeClient.transform.position.z);
        Vector2 offset = carPos - clientPos;
        float angle = lookHelper.transform.localEulerAngles.y;
        bool isFourLine = activeDetector.GetComponentInParent<City2017TrafficLineGenerator>().isFourLine;
        Debug.Log("UpdateMetaPosition " + isFourLine + " angle: " + angle + " angle floor: " + Mathf.Abs(angle));
        // Yaw within 90° of forward means the car is ahead; for example, 30° moves the client to
        // the target position facing 180°, while 180° leaves it in place.
        if (Mathf.Abs(angle) <= 90f || Mathf.Abs(angle) >= 270f)
        {
            if (isFourLine)
            {
                activeClient.transform.localPosition = City2017TrafficSettings.TARGET_LEFT_POSITION_4;
            } else
            {
                activeClient.transform.localPosition = City2017TrafficSettings.TARGET_LEFT_POSITION_2;
            }
            activeClient.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        }
        Destroy(lookHelper);
    }

    public static void DestroyAllClients()
    {
        // Passengers under traffic are searched only when the count is nonzero.
        if (waitingClientCount == 0) return;
        waitingClientCount = 0;
        City2017Passenger[] clients = INSTANCE.traffic.GetComponentsInChildren<City2017Passenger>();
        Debug.Log("DestroyAllClients: " + clients.Length);
        foreach (City2017Passenger client in clients)
        {
            Destroy(client.gameObject);
        }
    }
}
