/*
 * Keeps two markers at height 45 over a target point and a meta point, pulls each toward the zone
 * center, and lets callers switch which marker is visible.
 */
using UnityEngine;

public class RadarTarget : MonoBehaviour {

    public Transform zone;
    public Transform target_point;
    public Transform target_pointer;
    public Transform meta_point;
    public Transform meta_pointer;
    public Camera cam;

	// Use this for initialization
	void Start () {
        if (meta_pointer)
        {
            meta_pointer.gameObject.GetComponent<Renderer>().enabled = false;
        }

        if (target_pointer && target_point)
        {
            target_pointer.transform.position = new Vector3(target_point.position.x, 45, target_point.position.z);
        }

        if (meta_pointer && meta_point)
        {
            meta_pointer.transform.position = new Vector3(meta_point.position.x, 45, meta_point.position.z);
        }

        // Sizes the zone to the camera's orthographic view while keeping its y scale. With
        // orthographicSize 10 and aspect 1.5, the zone becomes 30 wide and 20 deep.
        zone.gameObject.transform.localScale = new Vector3(cam.orthographicSize * cam.aspect * 2, zone.gameObject.transform.localScale.y, cam.orthographicSize * 2);
	}
	
	// Update is called once per frame
	void Update () {
        RaycastHit targetHit;
        // If the line from the point to the zone center hits any collider, the marker moves to the
        // hit. Otherwise it keeps its last position.
        if (Physics.Linecast(new Vector3(target_point.position.x, 45, target_point.position.z), new Vector3(zone.position.x, 45, zone.position.z), out targetHit))
        {
            target_pointer.position = new Vector3(targetHit.point.x, 45, targetHit.point.z);
        }

        RaycastHit metaHit;
        if (Physics.Linecast(new Vector3(meta_point.position.x, 45, meta_point.position.z), new Vector3(zone.position.x, 45, zone.position.z), out metaHit))
        {
            meta_pointer.position = new Vector3(metaHit.point.x, 45, metaHit.point.z);
        }

    }

    public void ShowMetaPoint()
    {
        target_pointer.gameObject.GetComponent<Renderer>().enabled = false;
        meta_pointer.gameObject.GetComponent<Renderer>().enabled = true;

    }

    public void ShowTargetPoint()
    {
        // Snaps the marker back over the point before showing it, because Update moves it only on
        // a hit.
        target_pointer.transform.position = new Vector3(target_point.position.x, 45, target_point.position.z);
        target_pointer.gameObject.GetComponent<Renderer>().enabled = true;
        meta_pointer.gameObject.GetComponent<Renderer>().enabled = false;

    }
}
