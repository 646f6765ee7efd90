/*
 * Keeps carObject hidden and the SimpleCarAnimator on this object idle except while an object
 * named "Cube" is inside this trigger. Entering shows and enables them; leaving hides and disables
 * them again.
 */
using UnityEngine;

public class SimpleCarControler : MonoBehaviour {

	public GameObject carObject ;

	// Use this for initialization
	void Start () {
		carObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision col){

	}

	void OnTriggerEnter(Collider other)
	{
		
		if(other.gameObject.name == "Cube"){
			if(GetComponent<SimpleCarAnimator>()) 
				GetComponent<SimpleCarAnimator> ().enabled = true ;

			carObject.SetActive(true);
		}
	}
	void OnTriggerExit(Collider other)
	{

		if(other.gameObject.name == "Cube"){
			if(GetComponent<SimpleCarAnimator>()) 
				GetComponent<SimpleCarAnimator> ().enabled = false ;
			carObject.SetActive(false);

		}
	}

}
