/*
 * Picks a notification title, message and icon from the running app's identifier by exact string
 * match. The matching setter fills the protected fields that subclasses read, and an unmatched
 * identifier leaves them as they were.
 */
using UnityEngine;

public class LocalNotificationSettings : MonoBehaviour {
	
	protected string title = string.Empty;
	protected string message = string.Empty;
	protected string icon = string.Empty;
	
	protected void InitSettings()
	{
		// Matching is exact and case-sensitive, so any identifier without a case skips every
		// setter and only the log line runs.
		switch (Application.identifier)
		{
			case "com.dordavik.ambulance.simulator":
				AmbulanceSettings();
				break;
				
			case "com.dordavik.bus.simulator":
				BusSettings();
				break;
			
			case "com.dordavik.schoolbus.simulator":
				ShoolBusSettings();
				break;
			
			case "com.dordavik.delivery.game":
				DeliverySettings();
				break;
			
			case "com.dordavik.taxi.simulator":
				TaxiSettings();
				break;
			
			case "com.dordavik.construction.truck":
				ConstructionSettings();
				break;
		}
		
		Debug.Log("InitSettings " + title);
	}
	
	void TaxiSettings()
	{
		title = "Hey taxi driver!";
		message = "Client is waiting, hurry up!";
		icon = "taxi";
	}
	
	void AmbulanceSettings()
	{
		title = "Hey ambulance driver!";
		message = "There's been an accident. Hurry!";
		icon = "ambulance";
	}
	
	void BusSettings()
	{
		title = "Hey bus driver!";
		message = "People need to get to work. Hurry!";
		icon = "bus";
	}
	void DeliverySettings()
	{
		title = "Hey courier!";
		message = "A package needs delivery. Hurry!";
		icon = "delivery";
	}
	
	void FireTruckSettings()
	{
		title = "Hey firefighter!";
		message = "There's a fire. Go, go, go!";
		icon = "fire_truck";
	}
	
	void ShoolBusSettings()
	{
		title = "Hey bus driver!";
		message = "Children need to get to school. Hurry!";
		icon = "shool_bus";
	}
	
	void ConstructionSettings()
	{
		title = "Hey truck driver!";
		message = "There's work to be done. Hurry!";
		icon = "construction";
	}
	
}
