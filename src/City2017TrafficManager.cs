using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns traffic cars on the lanes of road pieces up to a live-car limit, and gives the client
/// prefab and the destination of a ride.
/// </summary>
public class City2017TrafficManager : MonoBehaviour
{
    [SerializeField] private GameObject[] carPrefabs;
    [SerializeField] private int maxCars = 6;
    [SerializeField] private GameObject clientPrefab;
    [SerializeField] private GameObject playerCar;
    [SerializeField] private float minMetaDistance = 200f;

    public static GameObject player;

    // Live cars; each far car reports its own removal through DestroyCar.
    private static int carCount;
    private List<GameObject> cars = new List<GameObject>();

    private static City2017TrafficManager INSTANCE; //singleton variable

    void Start()
    {
        //singleton variable
        INSTANCE = this; //singleton variable
        player = playerCar;
        carCount = 0;
    }

    /// <summary>
    /// line is a "Line N" lane or a whole piece (as City2017TrafficLineGenerator.CreateDetectors
    /// sets it). With test set it only tells whether a car could be made.
    /// </summary>
    public static bool CreateCar(GameObject line, float distance, bool test)
    {
        if (carCount >= INSTANCE.maxCars) return false;

        Transform lane = GetLane(line.transform);
        if (!lane || lane.GetComponentsInChildren<City2017TrafficPoint>().Length == 0) return false;
        if (test) return true;

        carCount++;
        INSTANCE.CreateCarObject(lane, distance);
        return true;
    }

    public static void DestroyCar()
    {
        carCount--;
        if (carCount < 0) carCount = 0;
    }

    public static void DestroyAllCars()
    {
        foreach (GameObject car in INSTANCE.cars)
        {
            if (car) Destroy(car);
        }
        INSTANCE.cars.Clear();
        carCount = 0;
    }

    public static GameObject GetClientPrefab()
    {
        return INSTANCE.clientPrefab;
    }

    /// <summary>
    /// A random client detector at least minMetaDistance from the player; when there is none, the
    /// farthest one, so not the detector beside the player where the client got in.
    /// </summary>
    public static City2017TrafficDetector GetClientMeta()
    {
        List<City2017TrafficDetector> metas = new List<City2017TrafficDetector>();
        City2017TrafficDetector farthest = null;
        float farthestDistance = -1f;

        foreach (City2017TrafficDetector detector in FindObjectsOfType<City2017TrafficDetector>())
        {
            if (!detector.client) continue;

            float distance = Vector3.Distance(detector.transform.position, player.transform.position);
            if (distance >= INSTANCE.minMetaDistance) metas.Add(detector);
            if (distance > farthestDistance)
            {
                farthestDistance = distance;
                farthest = detector;
            }
        }

        if (metas.Count == 0) return farthest;
        return metas[Random.Range(0, metas.Count)];
    }

    /// <summary>
    /// On a piece, the lane that distance is measured along: CreateDetectors measures it from the
    /// far end on two-lane pieces, where Line 1 starts, and from the near end on four-lane pieces,
    /// where Line 3 and Line 4 start; either way the car appears level with the detector.
    /// </summary>
    private static Transform GetLane(Transform line)
    {
        City2017TrafficLineGenerator piece = line.GetComponent<City2017TrafficLineGenerator>();
        if (!piece) return line;

        if (piece.isFourLine) return line.Find("Line " + Random.Range(3, 5));
        return line.Find("Line 1");
    }

    private void CreateCarObject(Transform lane, float distance)
    {
        Transform startPoint = lane.GetComponentsInChildren<City2017TrafficPoint>()[0].transform;

        GameObject car = Instantiate(carPrefabs[Random.Range(0, carPrefabs.Length)], startPoint.position, Quaternion.identity);
        car.transform.parent = transform;
        cars.RemoveAll(c => !c);
        cars.Add(car);

        City2017TrafficCarL trafficCar = car.GetComponent<City2017TrafficCarL>();
        trafficCar.player = player;
        trafficCar.startPoint = startPoint;
        trafficCar.startDistance = distance;
        trafficCar.isLeftSite = IsLeftSite(lane);

        City2017TrafficCarLights lights = car.GetComponent<City2017TrafficCarLights>();
        if (lights) lights.FindLights();
        trafficCar.lights = lights;

        car.SetActive(true);
    }

    /// <summary>
    /// The first half of a piece's lanes (Line 1, or Line 1 and 2 on four lanes) runs the other way
    /// from the second half; the car axes steer curves by this.
    /// </summary>
    private static bool IsLeftSite(Transform lane)
    {
        City2017TrafficLineGenerator piece = lane.GetComponentInParent<City2017TrafficLineGenerator>();
        int laneCount = piece && piece.isFourLine && !piece.twoSite ? 4 : 2;

        int laneNumber;
        int.TryParse(lane.name.Replace("Line ", ""), out laneNumber);
        return laneNumber >= 1 && laneNumber <= laneCount / 2;
    }
}
