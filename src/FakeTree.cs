using UnityEngine;

public class FakeTree : MonoBehaviour {
    public Camera cam;
    public GameObject car;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Turns to face the car every frame.
        gameObject.transform.LookAt(car.transform);
	}

    private void FixedUpdate()
    {
    }
}
