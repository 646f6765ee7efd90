/*
 * Stops its particle emitters and then passes commands to paired target objects. Example waits 1
 * s, turns emission off, waits 1.1 s more and calls SendMessages. SendMessages walks
 * nextTargetObject alongside nextTargetFuntcionName at the same index. "Active" and "Deactive"
 * toggle the object, and any other string is sent as a Unity message.
 */
using System.Collections;
using UnityEngine;

public class Hydrant : MonoBehaviour
{
    public ParticleEmitter emiter;
    public ParticleSystem emiter2;
    public GameObject[] nextTargetObject;
    public string[] nextTargetFuntcionName;

    private void Start()
    {
    }

    private void Update()
    {
    }


    private void TurnOff()
    {
        // Unassigned emitters fail the Unity object test and are skipped.
        if (emiter)
        {
            emiter.emit = false;
        }
        if (emiter2)
        {
            emiter2.enableEmission = false;
        }
    }

    private IEnumerator Example()
    {
        yield return new WaitForSeconds(1f);
        if (emiter)
        {
            emiter.emit = false;
        }
        if (emiter2)
        {
            emiter2.enableEmission = false;
        }
        yield return new WaitForSeconds(1.1f);
        SendMessages();
    }

    private void SendMessages()
    {
        // The name array must be at least as long as the object array, or indexing it throws.
        int targetCount = nextTargetObject.Length;
        for (int i = 0; i < targetCount; i++)
        {
            if (nextTargetFuntcionName[i] == "Active")
            {
                nextTargetObject[i].SetActive(true);
            }
            else if (nextTargetFuntcionName[i] == "Deactive")
            {
                nextTargetObject[i].SetActive(false);
            }
            else
            {
                nextTargetObject[i].SendMessage(nextTargetFuntcionName[i]);
            }
        }
    }
}
