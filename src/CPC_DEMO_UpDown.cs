using UnityEngine;

public class CPC_DEMO_UpDown : MonoBehaviour
{
    Vector3 startPos;
    public float height;
    public float speed;

    // Use this for initialization
    void Start()
    {
        startPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Bobs between height below and height above the start position; speed is in radians per
        // second.
        transform.position = startPos + Vector3.up * height * Mathf.Sin(Time.time * speed);
    }
}
