/*
 * Loads a StartApp ad at start and quits the app on Escape unless the wrapper's onBackPressed
 * returns true.
 */
using UnityEngine;

public class StartAppBackPlugin : MonoBehaviour
{

    void Start ()
    {
       StartApp.StartAppWrapper.loadAd();
    }

    void Update ()
    {
        if(Input.GetKeyUp(KeyCode.Escape))
        {
            if(!StartApp.StartAppWrapper.onBackPressed(gameObject.name))
                exit();
        }
    }

	void exit()
	{
		Application.Quit();
	}

}
