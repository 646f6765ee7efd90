using UnityEngine;

public class HUD_SETTINGS : MonoBehaviour 
{
	/// <summary>
	/// Kept as floats so the layout maths in HUD_LEVEL_SCREEN stays in floating point.
	/// </summary>
	public static float TOTAL_LEVELS = 15;
	public static float LEVELS_IN_LINES = 5;
	public static float LINES_ON_PAGE = 3;
	public static float LEVEL_ICON_SIZE = 100;
	public static float LEVELS_MARGIN = 10;
	public static float TOP_MARGIN = 100f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
