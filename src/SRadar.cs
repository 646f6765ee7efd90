/*
 * Each frame places the radar normalHeight above the soldier and turns the camera to look straight
 * down, rotated by the soldier's yaw.
 */
using UnityEngine;

public class SRadar : MonoBehaviour {

    public Transform soldier;
    public Transform radar;
    public Transform radarCamera;
    public float normalHeight;

    private Transform soldierTransform;
    private Vector3 radarPosition;

	// Use this for initialization
	void Start () {
        soldierTransform = soldier.transform;
	}
	
	// Update is called once per frame
	void Update () {
        if (radar != null)
        {
            float yaw = soldierTransform.eulerAngles.y;
            radarPosition = new Vector3(soldier.position.x, soldier.position.y + normalHeight, soldier.position.z);
            radar.position = radarPosition;
            radarCamera.rotation = Quaternion.Euler(90, yaw, 0);
        }
	}

    /// <summary>
    /// Update reads soldierTransform, so it is reset here together with soldier.
    /// </summary>
    public void SetPlayer(Transform player)
    {
        soldier = player;
        soldierTransform = soldier.transform;
    }
}
