using UnityEngine;

/// <summary>
/// Only stores the shoulder it is given.
/// </summary>
public class City2017ClientGenerator : MonoBehaviour
{
    [SerializeField] private GameObject activeShoulder;
    [SerializeField] private GameObject antonio;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }



    public void SetShoulder(GameObject shoulder)
    {
        activeShoulder = shoulder;
    }
}
