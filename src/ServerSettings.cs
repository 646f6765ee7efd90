using UnityEngine;


/*
 * Məzmun:
 * Reklamon serverdən qəbul edilən proporataların comparatora
 * çəkilmiş açarlarıdır.
 * 
 */

public class ServerSettings : MonoBehaviour {

	/// <summary>
	/// Static defaults used until, and unless, the server reply turns them off.
	/// </summary>
	protected static bool firstLevelAds = true;
	protected static bool startAppEnabled = true;
	
	protected string serverURL = "http://settings.example/settings_.php";
}
