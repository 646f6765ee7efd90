/*
 * Each frame turns the object to match the camera's forward and up directions, so it always faces
 * the way the camera does.
 */
using UnityEngine;

public class City2017CarLensFlare : MonoBehaviour
{

	[SerializeField]
	public Transform cameraTransform;

	void Start()
	{

	}

	void Update()
	{
		transform.LookAt(transform.position + cameraTransform.rotation * Vector3.forward, cameraTransform.rotation * Vector3.up);
	}
}
