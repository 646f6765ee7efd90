/*
 * Ends the level when the player character walks into this trigger. On Awake it registers itself
 * as the radar's target, so the radar points at it until the player arrives.
 */
using UnityEngine;

public class FirefighterEnterPoint : MonoBehaviour
{
    public RadarStarter radar;
    public HUD hud;
    public GameObject fighter;
    public GameObject camera;
    public GameObject chcekpoint;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void Awake() {
        radar.SetTargetObject(this.gameObject);
    }
    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other) {
        Debug.Log(other.gameObject.name);
        // Matches on the exact GameObject name, so a renamed player character would pass through
        // without ending the level.
        if (other.gameObject.name == "FireMan Character") {
            // Swaps from gameplay to the end-level view: the player and checkpoint go, the HUD
            // stays visible without controls, and the radar is hidden before LevelCore shows the
            // end screen.
            fighter.SetActive(false);
            Destroy(chcekpoint);
            hud.HideControllers();
            camera.SetActive(true);
            hud.gameObject.SetActive(true);
            radar.gameObject.SetActive(false);
            LevelCore.ShowEndLevel();
        }
    }
}
