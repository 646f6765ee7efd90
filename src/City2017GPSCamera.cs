/*
 * Keeps a camera directly above the car. Each frame it copies the car's x, z and heading into the
 * camera, while keeping the height and tilt captured in Start.
 */
using UnityEngine;

public class City2017GPSCamera : MonoBehaviour
{
    [SerializeField] private GameObject car = null;
    [SerializeField] private GameObject camera = null;
    private static City2017GPSCamera INSTANCE;
    private Vector3 cameraPosition = new Vector3();
    private Vector3 cameraEulerAngle = new Vector3();

    void Start()
    {
        INSTANCE = this;
        cameraPosition.y = camera.transform.position.y;
        cameraEulerAngle.x = camera.transform.eulerAngles.x;
        cameraEulerAngle.z = camera.transform.eulerAngles.z;
    }

    void Update()
    {
        cameraPosition.x = car.transform.position.x;
        cameraPosition.z = car.transform.position.z;
        cameraEulerAngle.y = car.transform.eulerAngles.y;
        camera.transform.position = cameraPosition;
        camera.transform.eulerAngles = cameraEulerAngle;
    }

    /// <summary>
    /// Lets other scripts, such as pins with no camera assigned, reach the serialized camera; it
    /// needs Start to have run so the instance exists.
    /// </summary>
    public static GameObject GetCamera()
    {
        return INSTANCE.camera;
    }
}
