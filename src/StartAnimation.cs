/*
 * Plays a named Animator state at start on animationObject, or on this object when none is set,
 * and lets callers play or cross-fade other states.
 */
using UnityEngine;

public class StartAnimation : MonoBehaviour {

	public string animationName ;
	public GameObject animationObject ;

	void  Start () {
			if(!animationObject)
				animationObject = gameObject ;

			if(animationName.Length > 0) 
				animationObject.GetComponent<Animator>().Play(animationName); 
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void PlayAnimation(string animation)
	{
			animationObject.GetComponent<Animator>().Play(animation); 
	}

	public void CrossFadeAnimation(string animation)
	{
			animationObject.GetComponent<Animator>().CrossFade(animation, 0.3f); 
	}
}
