/*
 * Holds one camera in a static field so any script can set it and read it back.
 */
using UnityEngine;

public class City2017GameCoreObjects : MonoBehaviour
{
    private static Camera activeCamera;

    void Start()
    {
        
    }

    public static void SetActiveCamera(Camera cam)
    {
        activeCamera = cam;
    }

    public static Camera GetActiveCamera()
    {
        return activeCamera;
    }
}
