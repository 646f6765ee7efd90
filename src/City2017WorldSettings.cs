using UnityEngine;

public class City2017WorldSettings : MonoBehaviour{
    /// <summary>
    /// Static, so a change applies to every reader at once.
    /// </summary>
    public static float NPC_SPEED = 3f;

    void Start () {
	
	}
	
	void Update () {
	
	}

}
