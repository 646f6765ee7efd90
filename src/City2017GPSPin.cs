/*
 * Sets a map pin's height by its type and keeps it turned the same way as a camera on every
 * physics step.
 */
using UnityEngine;

public class City2017GPSPin : MonoBehaviour
{
    [SerializeField] private GameObject cameraObject = null;
    [SerializeField] private GameObject gpsCube = null;
    [SerializeField] private GameObject prew = null;
    [SerializeField] private GameObject arrow = null;
    [SerializeField] private PinType type = PinType.def;

    void Start()
    {
        // With no camera set in the inspector, the pin takes the GPS camera. That camera's Start
        // must already have run, or the static lookup has no instance.
        if(cameraObject == null)
        {
            cameraObject = City2017GPSCamera.GetCamera();
        }
        // Each type gets its own height, from 1 for def up to 6 for client, so pins of different
        // types never share a level. The 0 branch is reached only by values outside the enum.
        switch(type)
        {
            case PinType.def:
                transform.position = new Vector3(transform.position.x, 1f, transform.position.z);
                break;
            case PinType.gasStation:
                transform.position = new Vector3(transform.position.x, 2f, transform.position.z);
                break;
            case PinType.mechanicStation:
                transform.position = new Vector3(transform.position.x, 3f, transform.position.z);
                break;
            case PinType.shop:
                transform.position = new Vector3(transform.position.x, 4f, transform.position.z);
                break;
            case PinType.home:
                transform.position = new Vector3(transform.position.x, 5f, transform.position.z);
                break;
            case PinType.client:
                transform.position = new Vector3(transform.position.x, 6f, transform.position.z);
                break;
            default:
                transform.position = new Vector3(transform.position.x, 0f, transform.position.z);
                break;
        }
    }

    void FixedUpdate()
    {
        // Copying the camera's whole rotation keeps the pin facing the same way as the overhead
        // view.
        transform.eulerAngles = cameraObject.transform.eulerAngles;
    }

    public enum PinType
    {
        def, gasStation, mechanicStation, shop, home, client
    }
}
