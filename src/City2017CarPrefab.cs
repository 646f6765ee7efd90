/*
 * Holds the per-model data City2017CarManager reads when it rebuilds the player car from a loaded
 * shop prefab: the body to copy with its local placement, the door, wheels and per-tire vectors,
 * the body collider, and marker transforms for exhaust, fuel pistol and client positions.
 */
using UnityEngine;

public class City2017CarPrefab : MonoBehaviour {

    [SerializeField]
    public GameObject bodyCollider;

    /// <summary>
    /// The manager copies these wheels' local positions and scales into the tire controller, then
    /// destroys the ones inside the body copy.
    /// </summary>
    public Wheel wheels;

    [SerializeField]
    public Vector3 tireFLV;
    [SerializeField]
    public Vector3 tireFRV;
    [SerializeField]
    public Vector3 tireBLV;
    [SerializeField]
    public Vector3 tireBRV;

    [SerializeField]
    public Transform fuelPistolPosition;

    [SerializeField]
    public Transform clientDoorPosition;

    [SerializeField]
    public Transform clientOutDoorPosition;

    [SerializeField]
    public Transform exhaustPipe1;
    /// <summary>
    /// Optional: when unassigned the manager switches off its second turbo object.
    /// </summary>
    [SerializeField]
    public Transform exhaustPipe2;

    [SerializeField]
    public Vector3 position;
    [SerializeField]
    public Vector3 rotation;
    [SerializeField]
    public Vector3 scale;

    /// <summary>
    /// Body.body is the object instantiated as the player's body; its position, rotation and scale
    /// are applied as local values.
    /// </summary>
    public Body body;

    /// <summary>
    /// Only Door.body is read by the manager, taken from the City2017CarPrefab on the body copy.
    /// </summary>
    public Door door;

    public City2017CarPrefabLights lights;

    // Use this for initialization
    void Start () {
	
	}

    [System.Serializable]
    public class Wheel
    {
        public GameObject wheelFrontLeft;
        public GameObject wheelFrontRight;
        public GameObject wheelBackLeft;
        public GameObject wheelBackright;
    }

    [System.Serializable]
    public class Body
    {
        [SerializeField]
        public GameObject body;
        [SerializeField]
        public Vector3 position;
        [SerializeField]
        public Vector3 rotation;
        [SerializeField]
        public Vector3 scale;
    }

    [System.Serializable]
    public class Door
    {
        [SerializeField]
        public GameObject body;
        [SerializeField]
        public Vector3 position;
        [SerializeField]
        public Vector3 rotation;
        [SerializeField]
        public Vector3 scale;
    }
}
