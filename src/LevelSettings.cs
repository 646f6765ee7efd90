using UnityEngine;

/// <summary>
/// Base for level scripts; scale factors compare the screen to a 1920 by 1200 layout, so 960 pixels
/// wide gives 0.5.
/// </summary>
public class LevelSettings : MonoBehaviour {

	static float scaleX = 1;
	static float scaleY = 1;
	
	const float orginalWidth = 1920f; 
  	const float orginalHeight = 1200f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public static float getScaleX()
	{
		return Screen.width / orginalWidth;
	}
	
	public static float getScaleY()
	{
		return Screen.height / orginalHeight;
	}
	
}
