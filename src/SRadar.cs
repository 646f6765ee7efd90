using UnityEngine;

public class SRadar : MonoBehaviour {

    public Transform soldier;
    public Transform radar;
    public Transform radarCamera;
    public float normalHeight;

    private Transform camTransform;
    private Vector3 cPos;

	// Use this for initialization
	void Start () {
        camTransform = soldier.transform;
	}
	
	// Update is called once per frame
	void Update () {
        if (radar != null)
        {
            // The heading comes from the soldier, so SetPlayer must reset this transform too.
            Vector3 myAngles = camTransform.eulerAngles;
            float _yRot = myAngles.y;
            cPos = new Vector3(soldier.position.x, soldier.position.y + normalHeight, soldier.position.z);
            radar.position = cPos;
            // Pitch 90 looks straight down, and the yaw turns the map with the soldier.
            radarCamera.rotation = Quaternion.Euler(90, _yRot, 0);
        }
	}

    public void SetPlayer(Transform player)
    {
        soldier = player;
        camTransform = soldier.transform;
    }
}
