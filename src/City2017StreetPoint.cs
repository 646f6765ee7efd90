using UnityEngine;

public class City2017StreetPoint : MonoBehaviour {

	[SerializeField]
	private Transform[] nextPoints;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
