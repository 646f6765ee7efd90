/*
 * Aims and fires a water cannon while it is switched on. TurnOn and TurnOff control both the
 * active flag and the water particle object. While active, Update reads WASD to yaw the horizontal
 * part and pitch the vertical part. It limits the pitch to a fixed band and toggles the water
 * emission from the E key or the joystick's Water button. The resulting local angles are exposed
 * in the angles field.
 */
using UnityEngine;
using CnControls;

public class WaterCannon : MonoBehaviour {

    public ParticleSystem water;
    public GameObject horizontal;
    public GameObject vertical;
    public float speed = 1f;

    float horizontalSpeed;
    float verticalSpeed;

    public SimpleJoystick joystick;

    public float vMax;
    public float vMin;

    public Vector3 angles;

    /// <summary>
    /// Gates all of Update, so no input is read until TurnOn is called.
    /// </summary>
    bool isActive = false;

    // Start is called before the first frame update
    void Start() {
        
    }

    /// <summary>
    /// Shows the particle object but does not start emission. Emission starts from E or the Water
    /// button.
    /// </summary>
    public void TurnOn() {
        isActive = true;
        water.gameObject.SetActive(true);
    }

    public void TurnOff() {
        isActive = false;
        water.gameObject.SetActive(false);
        SoundClass.StopWaterJet();
    }

    // Update is called once per frame
    void Update() {

        if (!isActive)
            return;


        // Speeds are reset every frame, so the cannon only moves while a key is held. A and S are
        // checked after D and W, so they win when both keys of a pair are held.
        horizontalSpeed = 0f;
        verticalSpeed = 0;
        if (Input.GetKey(KeyCode.D))
        {
            horizontalSpeed = 30f;
        }

        if (Input.GetKey(KeyCode.A))
        {
            horizontalSpeed = -30f;
        }
        if (Input.GetKey(KeyCode.W))
        {
            verticalSpeed = -30f;
        }
        if (Input.GetKey(KeyCode.S))
        {
            verticalSpeed = 30;
        }

        if (Input.GetKeyDown(KeyCode.E))
            water.enableEmission = !water.enableEmission;

        // The Water button starts emission and the sound on press, and stops both on release. E
        // toggles emission without touching the sound.
        if (CnInputManager.GetButtonDown("Water")) {
            water.enableEmission = true;
            SoundClass.PlayWaterJet();
        }

        if (CnInputManager.GetButtonUp("Water")) {
            water.enableEmission = false;
            SoundClass.StopWaterJet();
        }

        // Yaw rotates the horizontal part about its local z axis at 30 degrees per second, with no
        // limit.
        horizontal.transform.Rotate(0f, 0f, horizontalSpeed * Time.deltaTime);
        // Unity reports euler angles from 0 to 360. The two checks below therefore restrict the
        // pitch to 310 to 360 degrees. For example, starting at 312 and holding W with a deltaTime
        // of 0.1 gives 309, which snaps to 310. Starting at 0 and holding S gives 3, which snaps
        // back to 0.
        vertical.transform.localEulerAngles = new Vector3(vertical.transform.localEulerAngles.x + verticalSpeed * Time.deltaTime, vertical.transform.localEulerAngles.y, vertical.transform.localEulerAngles.z);
        if (vertical.transform.localEulerAngles.x > 300f && vertical.transform.localEulerAngles.x < 310f)
        {
            vertical.transform.localEulerAngles = new Vector3(310f, vertical.transform.localEulerAngles.y, vertical.transform.localEulerAngles.z);
        }
        if (vertical.transform.localEulerAngles.x > 0f && vertical.transform.localEulerAngles.x < 10f)
        {
            vertical.transform.localEulerAngles = new Vector3(0f, vertical.transform.localEulerAngles.y, vertical.transform.localEulerAngles.z);
        }

        // Publishes the clamped local angles in the public angles field.
        angles = vertical.transform.localEulerAngles;

    }
}
