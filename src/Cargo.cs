/*
 * Marks a physics cargo object that fails the level when it touches anything not on a fixed list
 * of object names. A flag lets these checks be switched off. Pause stores the body's velocities
 * and freezes it as kinematic. Resume turns the checks back on, unfreezes the body and reapplies
 * the stored motion. Collisions report their first contact point to the level, while triggers
 * report Vector3.zero.
 */
using UnityEngine;

public class Cargo : MonoBehaviour {
	Vector3 savedVelocity; 
	Vector3 savedAngularVelocity;
	bool isActive = true;

	// Use this for initialization
	void Start () {
		// Renaming at start makes every cargo piece match the "Cargo" entry in the allowed lists,
		// so cargo touching cargo never fails the level.
		this.gameObject.name = "Cargo";
	}
	
	// Update is called once per frame
	void Update () {	
	}

    private void OnCollisionEnter(Collision collision)
    {
		
        // While deactivated, neither collisions nor triggers can fail the level.
        if(!isActive)
            return;

        // Names are compared exactly and case-sensitively. This list also accepts Caravan,
        // Conveyor Model and truck_top, which the trigger list does not.
        if (collision.gameObject.name != "Pine_trunks" && collision.gameObject.name != "Cargo" && collision.gameObject.name != "Barrel" && collision.gameObject.name != "Crate" && collision.gameObject.name != "Caravan" && collision.gameObject.name != "Hay-bale" && collision.gameObject.name != "Flat Stones"
		&& collision.gameObject.name != "GhostTractor+Wagon" && collision.gameObject.name != "GhostTractor+Wagon+Pine" && collision.gameObject.name != "GhostTractor+Wagon+Barrel" && collision.gameObject.name != "GhostTractor+Wagon+Create" && collision.gameObject.name != "Conveyor Model" && collision.gameObject.name != "truck_top" && collision.gameObject.name != "GhostTractor+Wagon+Hay")
        {
            LevelCore.ShowFailedLevel(collision.contacts[0].point);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(!isActive)
            return;
			
        // Unlike the collision list, this one accepts CheckPoint triggers.
        if (other.gameObject.name != "Pine_trunks" && other.gameObject.name != "Cargo" && other.gameObject.name != "Barrel" && other.gameObject.name != "Crate" && other.gameObject.name != "Hay-bale" && other.gameObject.name != "Flat Stones"
		&& other.gameObject.name != "GhostTractor+Wagon" && other.gameObject.name != "GhostTractor+Wagon+Pine" && other.gameObject.name != "GhostTractor+Wagon+Barrel" && other.gameObject.name != "GhostTractor+Wagon+Create" && other.gameObject.name != "CheckPoint" && other.gameObject.name != "GhostTractor+Wagon+Hay" )
        {
            LevelCore.ShowFailedLevel(Vector3.zero);
        }
    }

	public void Pause()
	{
		// Both velocities are read before the body turns kinematic, so they record the motion as
		// it was at the pause.
		savedVelocity = GetComponent<Rigidbody>().velocity;
		savedAngularVelocity = GetComponent<Rigidbody>().angularVelocity;
		GetComponent<Rigidbody>().isKinematic = true;
	}

	public void Resume()
	{
		// Resume also re-enables the failure checks, so a Deactive call made before Pause is
		// undone here.
		Active();	
			
		GetComponent<Rigidbody>().isKinematic = false;

		// VelocityChange ignores mass and adds to whatever velocity the body has once it is
		// non-kinematic again.
		GetComponent<Rigidbody>().AddForce(savedVelocity, ForceMode.VelocityChange);
		GetComponent<Rigidbody>().AddTorque(savedAngularVelocity, ForceMode.VelocityChange);
	}

  	public void Active()
	{
		isActive = true;
	}

	public void Deactive()
	{
		isActive = false;
	}
		
}
