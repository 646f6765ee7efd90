/*
 * Draws a navigation-mesh route from the car to a target as a line at height 60, and measures
 * route lengths. SetTarget moves the target and turns drawing on, while Deactive turns it off and
 * empties the line. One path object is shared by Update, the two distance methods and GetRoute, so
 * GetRoute gives the corners of whichever calculation ran last.
 */
using UnityEngine;
using UnityEngine.AI;

public class City2017GPSRoute : MonoBehaviour
{
    public Transform car;
    public Transform target;
    private NavMeshPath path;
    private float elapsed;
    [SerializeField] private bool isActive = false;
    [SerializeField] private GameObject noSignal = null;

    private static City2017GPSRoute INSTANCE;

    void Start()
    {
        INSTANCE = this;
        path = new NavMeshPath();
        elapsed = 0f;
    }
    
    void Update()
    {
        if(isActive == false)
        {
            return;
        }
        elapsed += Time.deltaTime;
        {
            // While active, the path is recalculated every frame, so the drawn route follows the
            // moving car.
            NavMesh.CalculatePath(car.position, target.position, NavMesh.AllAreas, path);

            LineRenderer line = GetComponentInChildren<LineRenderer>();

            line.positionCount = path.corners.Length;

            for(int x = 0;x < path.corners.Length;x++)
            {
                line.SetPosition(x, new Vector3(path.corners[x].x, 60f, path.corners[x].z));
            }
            // Two or more corners mean a route was found. The first point is then pinned to the
            // car's exact position. Otherwise the no-signal object is shown.
            if(path.corners.Length > 1)
            {
                noSignal.SetActive(false);
                line.SetPosition(0, new Vector3(car.position.x, 60f, car.position.z));
            }
            else
            {
                noSignal.SetActive(true);
            }
        }
    }

    public void SetTarget(Vector3 targetPosition)
    {
        target.transform.position = targetPosition;
        isActive = true;
    }

    public void Deactive()
    {
        isActive = false;
        noSignal.SetActive(false);
        LineRenderer line = GetComponentInChildren<LineRenderer>();
        line.positionCount = 0;
    }

    public static float GetDistance()
    {
        float distance = 0f;
        NavMesh.CalculatePath(INSTANCE.car.position, INSTANCE.target.position, NavMesh.AllAreas, INSTANCE.path);
        // The length is the sum of the straight segments between consecutive corners. For corners
        // (0,0,0), (3,0,4) and (3,0,10) that is 5 + 6 = 11. An invalid path, or one with fewer
        // than two corners, gives 0.
        if((INSTANCE.path.status != NavMeshPathStatus.PathInvalid) && (INSTANCE.path.corners.Length > 1))
        {
            for(int i = 1; i < INSTANCE.path.corners.Length; i++)
            {
                distance += Vector3.Distance(INSTANCE.path.corners[i-1], INSTANCE.path.corners[i]);
            }
        }
        Debug.Log("GetDistance :" + distance + " INSTANCE.target.position: " + INSTANCE.target.position + " INSTANCE.car.position: " + INSTANCE.car.position);
        return distance;
    }

    public static float CheckDistance(Vector3 targetPosition)
    {
        float distance = 0f;
        // Works like GetDistance but to any position. It overwrites the shared path, so GetRoute
        // returns these corners until the next active Update.
        NavMesh.CalculatePath(INSTANCE.car.position, targetPosition, NavMesh.AllAreas, INSTANCE.path);
        if((INSTANCE.path.status != NavMeshPathStatus.PathInvalid) && (INSTANCE.path.corners.Length > 1))
        {
            for(int i = 1; i < INSTANCE.path.corners.Length; i++)
            {
                distance += Vector3.Distance(INSTANCE.path.corners[i-1], INSTANCE.path.corners[i]);
            }
        }
        Debug.Log("CheckDistance :" + distance + " INSTANCE.target.position: " + INSTANCE.target.position + " targetPosition "+ targetPosition + " INSTANCE.car.position: " + INSTANCE.car.position);
        return distance;
    }

    public static Vector3[] GetRoute()
    {
        return INSTANCE.path.corners;
    }
}
