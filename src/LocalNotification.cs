/*
 * Runs the notification setup once per process, because the static firstRun flag lets only the
 * first Start call InitSettings; a loaded notification id is logged and sent as an analytics
 * event.
 */
using UnityEngine;

public class LocalNotification : LocalNotificationSettings {

	static bool firstRun = true;
	
	// Use this for initialization
	void Start () {
		if(!firstRun)
			return;
		
		firstRun = false;
		InitSettings();
		
	}
	
	void OnNotificationIdLoaded(int notificationid)
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("App was laucnhed with notification id: " + notificationid);
		
		Debug.Log("App was laucnhed with notification id: " + notificationid);
		
		Local();
	}
	
	void Local()
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
