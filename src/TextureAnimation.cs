using UnityEngine;

public class TextureAnimation : MonoBehaviour
{
    [SerializeField] private Vector2 speed;
    [SerializeField] private Material mat;

    private Vector2 offset;
    void Start()
    {
        // Scrolling resumes from the material's current offset instead of zero.
        offset = mat.mainTextureOffset;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void FixedUpdate() {
        // Inside FixedUpdate, Time.deltaTime gives the fixed step, so speed is in units per
        // second.
        offset.x += speed.x * Time.deltaTime;
        offset.y += speed.y * Time.deltaTime;
        // Only y below -10 wraps: -10.2 becomes -0.2.
        if (offset.y < -10f) {
            offset.y += 10f;
        }
        mat.mainTextureOffset = offset;
    }
}
