/*
 * Exposes public methods that pass footstep and wrench sound cues to the static SoundClass
 * players.
 */
using UnityEngine;

public class FiremanAudio : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    
    void Update()
    {
        
    }

    /// <summary>
    /// Only logs the given string together with Time.time, in seconds since the game started.
    /// </summary>
    public void PrintEvent(string s) {

        Debug.Log("PrintEvent: " + s + " called at: " + Time.time);

    }

    public void Run() {
        SoundClass.PlayFootStep();
    }

    public void WrenchLong()
    {
        SoundClass.PlayWrenchLong();

    }

    public void WrenchMedium()
    {
        SoundClass.PlayWrenchMedium();
    }

    public void WrenchShort()
    {
        SoundClass.PlayWrenchShort();
    }

}
