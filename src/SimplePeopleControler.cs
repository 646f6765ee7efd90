/*
 * After a short delay, replaces a placeholder figure with a prefab from PeoplesResource and wires
 * it to the SimplePeopleAnimator on this object. The figure stays hidden and still except while an
 * object named "Cube" is inside this trigger. An invisible trigger ahead of the figure lets
 * PlayerCarDetector stop it for cars.
 */
using UnityEngine;
using System.Collections;

public class SimplePeopleControler : MonoBehaviour {

	// Use this for initialization
	public GameObject people1  ;

	void Start () {
		StartCoroutine(Init());
	}

	IEnumerator  Init () {  
		yield return new WaitForSeconds (0.2f);       

		// Destroy takes effect only after the current frame's update, so the placeholder's pose
		// can still be read below.
		Transform placeholder = people1.transform;

		Destroy(people1);

		
		GameObject prefab = PeoplesResource.getRandomPrefab() ;
		// A null prefab means no figure is spawned and no detector is created.
		if(prefab)
		{
			people1 = Instantiate(prefab);
			
			people1.transform.position = placeholder.position ;
			people1.transform.rotation = placeholder.rotation ;
			people1.transform.parent = transform ;
			
			GetComponent<SimplePeopleAnimator>().people = people1 ;
			GetComponent<SimplePeopleAnimator>().Init();

			GetComponent<SimplePeopleAnimator>().enabled = false ;

			people1.SetActive(false);
			
			CreateDetector();
		}
	}

	void CreateDetector() {
		
		GameObject detector = GameObject.CreatePrimitive(PrimitiveType.Cube);
		PlayerCarDetector carDetector = detector.AddComponent<PlayerCarDetector>();
		carDetector.people = true;
		// Parenting the detector under this object lets PlayerCarDetector reach this
		// SimplePeopleAnimator through transform.parent.
		detector.transform.parent = transform;
		
		detector.transform.localPosition = new Vector3(0,0.5f,1) ;
		
		detector.GetComponent<BoxCollider>().isTrigger = true ;
		Destroy(detector.GetComponent<Renderer>());
		
	}



	
	// Update is called once per frame
	void Update () {
	
	}


	void OnTriggerEnter(Collider other)
	{
		
		if(other.gameObject.name == "Cube"){
			if(people1)
				people1.SetActive(true);

			GetComponent<SimplePeopleAnimator>().enabled = true ;

		}
	}
	
	void OnTriggerExit(Collider other)
	{
		
		if(other.gameObject.name == "Cube"){
			
			GetComponent<SimplePeopleAnimator>().enabled = false ;

			if(people1)
				people1.SetActive(false);
			

			
		}
	}

}
