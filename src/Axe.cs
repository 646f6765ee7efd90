using UnityEngine;

public class Axe : MonoBehaviour
{
    public AudioSource audio;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Plays the clip once; overlapping calls layer rather than cut each other off.
    /// </summary>
    void PlayAxe() {
        Debug.Log("PlayAxe");
        audio.PlayOneShot(audio.clip);
    }
}
