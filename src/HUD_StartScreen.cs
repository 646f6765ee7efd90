/*
 * Sets up the start menu: it creates the core object on the first display, sets the active level
 * from the loaded scene index, lays out the rectangles and adds the Google Play component. OnGUI
 * draws the background and a start image, with an invisible button on top that loads scene 1.
 */
using UnityEngine;

public class HUD_StartScreen : HUD_StartScreen_Settings {

	public GameObject corePrefab ;
	public int depth = 0 ;

	static bool firstDisplay = true ;

	// Use this for initialization
	void Start () 
	{
		if(Application.platform == RuntimePlatform.Android){
			
		}
		
		if(GameCore.firstDisplay)
			Instantiate(corePrefab);
		
		CoreSettings.SetActiveLevel(Application.loadedLevel - 2 );
		
		
		CalculateRects();
		CoreSettings.init ();
		
		
		HUD_GooglePlayGames googlePlayGames = gameObject.AddComponent<HUD_GooglePlayGames>() ;
		googlePlayGames.SetType(true);
		
		UserSettings.LoadGOOGLE_PLAY();
		
		// Because firstDisplay is static, the Google Play alert is raised at most once per run,
		// and only while that setting is off.
		if(!UserSettings.GOOGLE_PLAY && firstDisplay)
		{
			HUD_GooglePlayGames.alertVisible = true ;
			firstDisplay = false ;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnGUI ()
	{
		if(!visible)
			return ;
		
		GUI.depth = depth ;
		CoreSettings.hideButtons();

		GUI.DrawTexture(backgroundTextureRect , backgroundTexture);

		GUI.DrawTexture(startRect , startTexture);
		
		if(GUI.Button(startRect , string.Empty)){
			SoundClass.PlayClick() ;
			Application.LoadLevel(1);
		}

	}
}
