/*
 * Component whose Start and Update do nothing when attached.
 */
using UnityEngine;

public class City2017CarExtraSounds : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
