/*
 * Groups the light objects of one car body so City2017CarManager can move them into its
 * City2017CarLights after a body change. Each light is a set of GameObjects for its on and off
 * states, and the brake and reverse lights add crash states, on the left and right side.
 */
using UnityEngine;
using System;

public class City2017CarPrefabLights : MonoBehaviour {
    
    public Light lights;

    public TailLight tailLights;

    /// <summary>
    /// The trunk brake set is optional per model: the manager copies it only when
    /// trunkLightBrakeL_CRASH is assigned, while it copies the reverse set on every body change.
    /// </summary>
    public TrunkLight trunkLights;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    [System.Serializable]
    public class TailLight
    {
        [SerializeField]
        public GameObject tailLightBrakeL_CRASH;
        [SerializeField]
        public GameObject tailLightBrakeL_OFF;
        [SerializeField]
        public GameObject tailLightBrakeL_ON;
        [SerializeField]
        public GameObject tailLightBrakeR_CRASH;
        [SerializeField]
        public GameObject tailLightBrakeR_OFF;
        [SerializeField]
        public GameObject tailLightBrakeR_ON;
    }

    [System.Serializable]
    public class TrunkLight
    {
        [SerializeField]
        public GameObject trunkLightBrakeL_CRASH;
        [SerializeField]
        public GameObject trunkLightBrakeL_OFF;
        [SerializeField]
        public GameObject trunkLightBrakeL_ON;
        [SerializeField]
        public GameObject trunkLightBrakeR_CRASH;
        [SerializeField]
        public GameObject trunkLightBrakeR_OFF;
        [SerializeField]
        public GameObject trunkLightBrakeR_ON;
        [SerializeField]
        public GameObject trunkLightRevL_CRASH;
        [SerializeField]
        public GameObject trunkLightRevL_OFF;
        [SerializeField]
        public GameObject trunkLightRevL_ON;
        [SerializeField]
        public GameObject trunkLightRevR_CRASH;
        [SerializeField]
        public GameObject trunkLightRevR_OFF;
        [SerializeField]
        public GameObject trunkLightRevR_ON;
    }

    /// <summary>
    /// This nested Light hides UnityEngine.Light inside this class, so the field lights refers to
    /// this group, not to a light component.
    /// </summary>
    [System.Serializable]
    public class Light
    {
        [SerializeField]
        public GameObject topLightON;
        [SerializeField]
        public GameObject topLightOFF;
        [SerializeField]
        public GameObject thirdLightON;
        [SerializeField]
        public GameObject thirdLightOFF;
    }

}
