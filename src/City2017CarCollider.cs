/*
 * Reacts to the car's collisions after ignoring the very first contact and any contact while in
 * water. It applies damage through City2017CarDestroyDetector, except against walls named "Block
 * Wall" or "Invisible Wall". It also shakes the outside camera, resets engine RPM, plays a crash
 * sound and shows an angry emoticon. The emoticon is a blinking 2D overlay in the inside view, or
 * a prefab spawned once at a marker in the outside view. While the car touches something, a
 * grinding particle effect is placed at the contact point.
 */
using DG.Tweening;
using UnityEngine;

public class City2017CarCollider : MonoBehaviour {

	public AudioSource audioSource;
	public ObjectShake cameraOut;
	public VehicleControl vc;
	private GameObject emoticon;
	[SerializeField]
	private GameObject emoticonPrefab;
	[SerializeField]
	private Transform emoticonPosition;
    private bool isFirst = true;
	public GameObject emoticon2d;
	/// <summary>
	/// Starts true, so the 2D emoticon blink sequence also runs once when the scene loads.
	/// </summary>
	private bool emoticonVisible = true;
	private int emoticonVisibleCounter;
    public ParticleSystem wallGrind;

	void Start () {
        emoticon2d.SetActive(false);
	}

	void FixedUpdate() {
		if(emoticonVisible) {
			// Toggles at counts 1, 21, 41, 61 and 81, so from hidden it ends visible, and is then
			// forced hidden at 100.
			if(emoticonVisibleCounter % 20 == 1) {
				emoticon2d.SetActive(!emoticon2d.activeSelf);
			}
			emoticonVisibleCounter++;
			if(emoticonVisibleCounter == 100) {
				emoticonVisible = false;
				emoticonVisibleCounter = 0;
				emoticon2d.SetActive(false);
			}
		}
	}

	void OnCollisionEnter(Collision collision)
	{
        Debug.Log("collision.relativeVelocity.magnitude " + collision.relativeVelocity.magnitude);

		if (isFirst)
		{
			isFirst = false;
			return;
		}

		if (City2017CarSettings.GetCarStatus() == CarStatus.Water)
		{
			return;
		}

        Debug.Log("collision.gameObject.name " + collision.gameObject.name);

        if(collision.gameObject.name == "Block Wall" || collision.gameObject.name == "Invisible Wall"){
			
		}else{
            City2017CarDestroyDetector.Collision(collision.relativeVelocity.magnitude);
		}

        cameraOut.Shake(collision.relativeVelocity.magnitude);
        vc.ResetRPM();
		if (!City2017GameplayMenager.GetCarStatus())
		{
			if (City2017CameraMenager.CameraInside())
			{
				ShowAngryFace();
			}
			else if (!emoticon)
			{
				emoticon = Instantiate(emoticonPrefab);
				emoticon.transform.parent = emoticonPosition.parent;
				emoticon.transform.localPosition = emoticonPosition.localPosition;
				emoticon.transform.localEulerAngles = emoticonPosition.localEulerAngles;
			}
		}
		if (!audioSource.isPlaying)
		{
			audioSource.Play();
		}
	}

	void OnCollisionStay(Collision collision)
	{
        if (City2017CarSettings.GetCarStatus() == CarStatus.Water)
        {
            return;
        }

        // Above a relative speed of 3, the grind effect moves to the first contact point; slower
        // contacts stop this particle system but not its children.
        if (collision.relativeVelocity.magnitude > 3f)
        {
            wallGrind.transform.position = collision.contacts[0].point;
            wallGrind.Play();
        }
        else
        {
            wallGrind.Stop(false);
        }
    }

    void OnCollisionExit(Collision collision)
    {
        wallGrind.Stop();
    }

    private void ShowAngryFace()
	{
		// A blink sequence that is already running is not restarted.
		if (emoticonVisible)
		{
			return;
		}
		emoticonVisibleCounter = 0;
		emoticonVisible = true;
	}
}
