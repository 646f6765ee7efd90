/*
 * Runs a configurable chain of actions on a list of target objects when the object named
 * characterName enters this trigger, or once at start in debug mode. Each index pairs a target
 * with an action entry. The built-in actions toggle a target on or off, forward an animation name,
 * or pause the chain, and any other entry is sent as a message. A pause stores the resume index
 * and the delay in fields that the restarting coroutine reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollisionAction : MonoBehaviour {

    public string characterName;

    /// <summary>
    /// Parallel to nextTargetFuntcionName: entry i of both arrays forms one step, so the name array
    /// needs at least as many entries as this one.
    /// </summary>
    public GameObject[] nextTargetObject;
    public string[] nextTargetFuntcionName;

    /// <summary>
    /// Index that the next SendMessages pass starts from.
    /// </summary>
    int lastId;
    float sleepTime;
    public bool isDebug;

    // Use this for initialization
    void Start () {
        if (isDebug) {
            SendMessages();
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
    void OnTriggerEnter(Collider other)
    {
        // Only an object whose name matches exactly starts the chain; other colliders are ignored.
        if (other.gameObject.name == characterName)
        {
            lastId = 0;
            SendMessages();
        }
    }
    void SendMessages()
    {
        int targetCount = nextTargetObject.Length;
        // Starts at lastId so a chain resumed after a Sleep continues past it; a new trigger
        // entry starts from the first entry.
        for (int i = lastId; i < targetCount; i++)
        {
            // A null or destroyed target is skipped together with its action.
            if (nextTargetObject[i])
            {
                // Entries are "Name" or "Name,argument"; PlayAnimation, CrossFadeAnimation and
                // Sleep need the argument, or parts[1] throws.
                string[] parts = nextTargetFuntcionName[i].Split(',');
                string functionName = parts[0];
                Debug.Log("functionName :" + functionName + ";");
                if (functionName == "Active")
                {
                    nextTargetObject[i].SetActive(true);
                }
                else
                if (functionName == "Deactive")
                {
                    nextTargetObject[i].SetActive(false);
                }
                else
                if (functionName == "PlayAnimation")
                {
                    string animationName = parts[1];
                    nextTargetObject[i].SendMessage("PlayAnimation", animationName);
                }
                else
                if (functionName == "CrossFadeAnimation")
                {
                    string animationName = parts[1];
                    nextTargetObject[i].SendMessage("CrossFadeAnimation", animationName);
                }
                else
                if (functionName == "Sleep")
                {
                    lastId = i+1;
                    // Parsed with the invariant culture, so "Sleep,1.5" means 1.5 seconds on any
                    // device locale. With that entry at index 2, lastId becomes 3 and the chain
                    // resumes there after the wait.
                    sleepTime = float.Parse(nextTargetFuntcionName[i].Split(',')[1], System.Globalization.CultureInfo.InvariantCulture);
                    Debug.Log("sleepTime " + sleepTime);
                    StartCoroutine(Sleep());
                    // The break ends this pass; the coroutine's later SendMessages call runs the
                    // remaining steps.
                    break;
                }
                else
                {
                    // Here the whole entry, not parts[0], is the message name.
                    nextTargetObject[i].SendMessage(nextTargetFuntcionName[i]);
                }
            }
        }
    }
    IEnumerator Sleep()
    {
        yield return new WaitForSeconds(sleepTime);
        SendMessages();
    }
}
