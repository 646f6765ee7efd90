/*
 * Animates a transform every frame from inspector flags. Nothing moves until isActive is set, and
 * then speed is applied per second as a rotation or translation in local or world space.
 */
using UnityEngine;

public class Move : MonoBehaviour {

	[SerializeField]
	private bool isActive = false;
	
	[SerializeField]
	private bool isLocal = false;
	[SerializeField]
	private bool isRotate = false;
	[SerializeField]
	private bool isPingPong = false;
	
	[SerializeField]
	private Vector3 speed  = new Vector3(0f, 0f, 0f);
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(isActive){
			if(isRotate){
				if(isLocal){
					transform.Rotate(Time.deltaTime*speed.x, Time.deltaTime*speed.y, Time.deltaTime*speed.z, Space.Self);
				}else{
					transform.Rotate(Time.deltaTime*speed.x, Time.deltaTime*speed.y, Time.deltaTime*speed.z, Space.World);
				}
			}else{
				if(isLocal){
					if(isPingPong == false){
						transform.Translate(Time.deltaTime*speed.x, Time.deltaTime*speed.y, Time.deltaTime*speed.z, Space.Self);
					}else{
						// Ping-pong only applies to local translation. It ignores speed.x and
						// speed.z and moves local y between 0 and speed.y at 0.3 units per second,
						// so speed.y of 1.5 rises for 5 seconds and falls for 5.
						transform.localPosition = new Vector3(transform.localPosition.x, Mathf.PingPong(Time.time*0.3f, speed.y), transform.localPosition.z);
					}
				}else{
					transform.Translate(Time.deltaTime*speed.x, Time.deltaTime*speed.y, Time.deltaTime*speed.z, Space.World);
				}
			}
		}
	}
	
	
	public void ActiveAnimation()
	{
		isActive = true;
	}
	
	public void DeactiveAnimation()
	{
		isActive = false;
	}
}
