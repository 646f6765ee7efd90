using UnityEngine;

public class Saw : MonoBehaviour
{

    public bool isMetal;
    // Start is called before the first frame update
    void Start()
    {
        // The sound starts once when this object starts; nothing here stops it.
        if (isMetal)
            SoundClass.PlayMetalSaw();
        else
            SoundClass.PlaySaw();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
