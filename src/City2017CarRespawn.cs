/*
 * Moves the player's car back onto the road and clears what is around it. Respawn clears clients,
 * bonuses and traffic, stops the car, then places it at a lane offset from the last street
 * detector passed to SetLastStreetDetector. If no detector has been recorded, it uses the first
 * start point instead. A static lock is held from the start of Respawn until a coroutine releases
 * it one second later, and static calls reach the component through INSTANCE, which Start assigns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class City2017CarRespawn : MonoBehaviour
{
    //singleton variable
    [SerializeField] private Vector3[] positions;
    [SerializeField] private Vector3[] rotations;
    [SerializeField] private GameObject car;
    [SerializeField] private hands hand;
    /// <summary>
    /// Shared by all instances; it stays null until a detector without an active client is
    /// reported, which sends Respawn down the start-position path.
    /// </summary>
    private static City2017TrafficDetector detector;

    //lock spamming
    private static bool respawnLock;
    private static City2017CarRespawn INSTANCE; //singleton variable

    private void Start() {
        //singleton variable
        INSTANCE = this; //singleton variable
    }

    public void Respawn()
    {
        // While the spot status is Pause, the call returns before the stats event, the lock or any
        // clearing.
        if (City2017CarSettings.carSpotStatus == CarStatus.Pause) return;
        City2017Stats.SendNewEvent("HUD - Respawn - Press");

        // The lock stays on for one second after a respawn so new clients are not created right
        // away; CreateClientObject checks IsLocked.
        respawnLock = true;

        if (City2017GameplayMenager.GetCarStatus()) City2017ClientMenager.DestroyAllClients();
        City2017BonusMenager.DestroyAllBonus();
        City2017TrafficManager.DestroyAllCars();
        Debug.Log("Respawn");

        car.GetComponent<Rigidbody>().velocity = Vector3.zero;
        car.GetComponent<VehicleControl>().ColisionDetection();
        hand.ResetValue();

        // Unity's object test treats both null and destroyed detectors as missing; this path still
        // starts Unlock so the lock is released.
        if (!detector)
        {
            RespawnOnStart();
            StartCoroutine(Unlock());
            return;
        }

        // The road type picks the lane: x 3.75 on a four-line road, x -1.15 otherwise, both local
        // to the detector.
        bool isFourLine = detector.GetComponentInParent<City2017TrafficLineGenerator>().isFourLine;
        // A temporary cube under the detector turns that local offset into a world position and
        // rotation for the car, and is destroyed once they are copied.
        GameObject marker = GameObject.CreatePrimitive(PrimitiveType.Cube);
        Destroy(marker.GetComponent<BoxCollider>());
        marker.transform.parent = detector.transform;

        //set position
        car.GetComponent<Rigidbody>().velocity = Vector3.zero;
        car.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        float side = UnityEngine.Random.Range(-100f, 100f);
        if (isFourLine)
        {
            marker.transform.localPosition = new Vector3(3.75f, 0.25f, 0);
        } else
        {
            marker.transform.localPosition = new Vector3(-1.15f, 0.25f, 0);
        }
        marker.transform.localEulerAngles = Vector3.zero;

        car.transform.position = marker.transform.position;
        car.transform.eulerAngles = marker.transform.eulerAngles;
        Destroy(marker);

        City2017CameraMenager.RespawnUpdate();
        StartCoroutine(Unlock());
    }

    /// <summary>
    /// Releases the respawn lock one second after a respawn.
    /// </summary>
    IEnumerator Unlock()
    {
        yield return new WaitForSeconds(1);
        respawnLock = false;
    }

    public void RespawnOnStart()
    {
        Debug.Log("RespawnOnStart");

        car.GetComponent<Rigidbody>().velocity = Vector3.zero;
        car.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        car.GetComponent<VehicleControl>().ColisionDetection();
        car.transform.position = positions[0];
        car.transform.eulerAngles = rotations[0];
        City2017CameraMenager.RespawnUpdate();
        hand.ResetValue();
    }

    public void AddNewPoint()
    {
    }

    public void TestNewPoint()
    {
        Respawn();
    }

    public static void SetLastStreetDetector(City2017TrafficDetector newDetector)
    {
        Debug.Log("SetLastStreetDetector: " + newDetector.activeClient);
        // A detector that still has a client is ignored, so the last client-free detector stays
        // the respawn point.
        if (newDetector.activeClient == null) detector = newDetector;
    }

    public static void RespawnOnStartPosition()
    {
        Debug.Log("RespawnOnStartPosition");

        // INSTANCE is set in Start, so this throws if called before any instance has started.
        INSTANCE.RespawnOnStart();
    }

    public static bool IsLocked()
    {
        return respawnLock;
    }
}
