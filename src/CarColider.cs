/*
 * Turns the car's physical contacts into health changes through LevelCore.ChangeHealt. Any
 * collision with an object not named "Street" costs health in proportion to impact speed. In
 * medical-car mode, entering a "Soldier" or "landmine" trigger sets a GameSettings flag and passes
 * a fixed value instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarColider : MonoBehaviour {
    public GameObject sparkPrefab;
    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (GameSettings.MEDICAL_CAR)
        {
            // Objects are matched by their exact GameObject name, so an instantiated copy named
            // "Soldier(Clone)" does not match.
            if(other.gameObject.name == "Soldier")
            {
                GameSettings.INJURED_GRUNTS = true;
                LevelCore.ChangeHealt(10001);
                return;
            }
            if(other.gameObject.name == "landmine")
            {
                GameSettings.LANDMINE_EXPLODE = true;
                // The impulse is applied at once and scaled by the body's mass, and it throws the
                // car mostly upward (10 on y, 1 on x).
                GetComponent<Rigidbody>().AddForce((new Vector3(1, 10, 0)), ForceMode.Impulse);
                LevelCore.ChangeHealt(10002);
                return;
            }
        }
    }

    IEnumerator DelayLandMine()
    {
        yield return new WaitForSeconds(0.5f);
        LevelCore.ChangeHealt(10002);
    }

    void OnTriggerExit(Collider other)
    {
    }

    public float power = 1;
    public float sidePower = 1;

    public bool test2;
    public void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.name != "Street")
        {
            // Damage is 2.5 times the relative speed, so a 10 m/s hit costs 25. It also plays the
            // crash sound, which needs a speed above 9.
            if(collision.relativeVelocity.magnitude > 9)
            {
                SoundClass.PlayCrash();
            }
            
            LevelCore.ChangeHealt(collision.relativeVelocity.magnitude*2.5f);
        }
    }

    public void CreateSpark(Collision collision)
    {
        // Only the first contact point is used. The spark's up axis is turned to the surface
        // normal, and the spark is destroyed once its particle duration has passed.
        ContactPoint contact = collision.contacts[0];
        Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
        Vector3 pos = contact.point;
        GameObject instance = GameObject.Instantiate(sparkPrefab, pos, rot);
        ParticleSystem particles = instance.GetComponent<ParticleSystem>();
        Destroy(instance, particles.duration);
    }
}
