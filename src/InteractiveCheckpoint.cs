/*
 * When a collider whose object name equals characterName enters the trigger, runs a script of
 * commands from nextTargetFuntcionName against the matching nextTargetObject entries. Each entry
 * is a command, optionally followed by a comma and an argument. Sleep pauses by starting a
 * coroutine that resumes at the following entry after the given seconds. With isDebug the script
 * also runs at Start.
 */
using System;
using System.Collections;
using UnityEngine;

public class InteractiveCheckpoint : MonoBehaviour
{
	public string characterName;

	public GameObject[] nextTargetObject;

	public string[] nextTargetFuntcionName;

	private int lastId;

	private float sleepTime;

	public bool isDebug;

	private void Start()
    {
		if (isDebug)
		{
			SendMessages();
		}
	}

	private void Update()
    {
    }

	private void OnTriggerEnter(Collider other)
	{
		Debug.Log("OnTriggerEnter: " + other.gameObject.name);
		if (other.gameObject.name == characterName)
		{
			lastId = 0;
			SendMessages();
        }		
	}

	private void SendMessages()
	{
		int targetCount = nextTargetObject.Length;
		// lastId lets a run resume after a Sleep entry instead of starting over; a new trigger entry
		// starts from the first entry.
		for (var i = lastId; i < targetCount; i++)
		{
            
			// Entries with no object are skipped, and their command strings are never read.
			if (nextTargetObject[i])
			{
				// "PlayAnimation,Open" gives command PlayAnimation and argument Open; a command
				// that needs an argument but has none throws at parts[1].
				string[] parts = nextTargetFuntcionName[i].Split(',');
				string command = parts[0];
                Debug.Log("functionName :" + command + " object: " + nextTargetObject[i]);
				if (command == "Active")
				{
					nextTargetObject[i].SetActive(true);
				}
				else if (command == "Deactive")
				{
					nextTargetObject[i].SetActive(false);
				}
				else if (command == "PlayAnimation")
				{
					string animName = parts[1];
					nextTargetObject[i].SendMessage("PlayAnimation", animName);
				}
				else if (command == "CrossFadeAnimation")
				{
					string animName = parts[1];
					nextTargetObject[i].SendMessage("CrossFadeAnimation", animName);
				}
				else if (command == "Sleep")
				{
					lastId = i + 1;
					// Invariant culture makes "1.5" read as 1.5 whatever the device locale.
					sleepTime = float.Parse(nextTargetFuntcionName[i].Split(',')[1], System.Globalization.CultureInfo.InvariantCulture);
					Debug.Log("sleepTime " + sleepTime);
					StartCoroutine(Sleep());
					break;
				}
				else if (command == "SetInventoryPosition")
				{
                    // Passes the previous entry's object, so this command cannot be the first
                    // entry.
                    nextTargetObject[i].SendMessage("SetInventoryPosition", nextTargetObject[i - 1]);
                }
				else if (command != string.Empty)
				{
					// Sends the whole string, commas included; empty commands are skipped.
					nextTargetObject[i].SendMessage(nextTargetFuntcionName[i]);
				}
			}
		}
	}

	private IEnumerator Sleep()
	{
		yield return new WaitForSeconds(sleepTime);
		SendMessages();
	}

	public void ShowEndLevel()
	{
		LevelCore.ShowEndLevel();
	}
}
