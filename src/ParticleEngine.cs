/*
 * Keeps one effects rig attached to the car. Update copies the car's pose each frame and pins two
 * effect objects at fixed local offsets. Static methods let other code switch those effects on or
 * spawn prefab3 at the car.
 */
using UnityEngine;

public class ParticleEngine : MonoBehaviour {

    public GameObject prefab1;
    public GameObject prefab2;
    public GameObject prefab3;
    public GameObject activeParticle;
    public GameObject car;
    private Vector3 prefab1Position = new Vector3(0, 1.017f, 1.24f);
    private Vector3 prefab2Position = new Vector3(0,1,1.48f); 
    private Vector3 prefab3Position = new Vector3(0, 0, 0);
    static ParticleEngine INSTANCE;

    // Use this for initialization
    void Start () {
        // A second instance logs the error and leaves INSTANCE set to the first one, so the static
        // methods act on the first instance started.
        if (INSTANCE)
        {
            Debug.Log("ParticleEngine Singleton Error");
            return;
        }
        INSTANCE = this;
    }
	
	// Update is called once per frame
	void Update () {
        gameObject.transform.position = car.transform.position;
        gameObject.transform.rotation = car.transform.rotation;
        prefab1.transform.localPosition = prefab1Position;
        prefab2.transform.localPosition = prefab2Position;
    }

    public static void EnableEffect1()
    {
        INSTANCE.prefab1.SetActive(true);
    }
    public static void EnableEffect2()
    {
        INSTANCE.prefab2.SetActive(true);
    }

    public static void ExplodeCar()
    {
        GameObject.Instantiate(INSTANCE.prefab3, INSTANCE.car.transform.position, INSTANCE.car.transform.rotation);
    }
}
