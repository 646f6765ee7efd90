using UnityEngine;

/// <summary>
/// Global tuning values, read as statics rather than from this component's fields.
/// </summary>
public class City2017Settings : MonoBehaviour {

	public static float FUEL_PRICE = 3f;
	public static float NPC_PUNISHMENT = 500f;
	public static float NPC_CLIENT_PUNISHMENT= 500f;
	/// <summary>
	/// Speed values are in the same units as the car's reported speed.
	/// </summary>
	public static float SPEED_LIMIT = 60;
	public static float SPEED_MAX = 100;
	public static float SPEED_MAX_NITRO = 150;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
