/*
 * Adds an AdvancedSelfBottomBanner at start if none is held, copies this component's depth to it,
 * and shows it. Start also stores this instance in a static field.
 */
using UnityEngine;
using DG.Tweening;

public class PromoIcon: MonoBehaviour
{
	public int dep;
    public static bool VISIBLE = true;
	private AdvancedSelfBottomBanner bottomBanner;
    private static PromoIcon INSTANCE;
    // Use this for initialization
    void Start ()
    {
        INSTANCE = this;
        if (!bottomBanner)
        {
            bottomBanner = gameObject.AddComponent<AdvancedSelfBottomBanner>();
            bottomBanner.depth = dep;
        }
        ShowDelay();
    }

    void OnGUI ()
    {
   
    }

    // Update is called once per frame
    void Update () 
    {

	}

	void ShowNextImage()
	{

	}

	void ShowDelay ()
	{
		if (bottomBanner) {
            bottomBanner.Show(false, "Start");
		}
	}
}
