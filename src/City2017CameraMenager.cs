/*
 * Switches the player's car between an outside chase camera and an inside cockpit camera. Each
 * switch toggles the camera, its companion objects and the matching car model (exterior body or
 * interior) together, and reports the switch to City2017Stats. The component stores itself in a
 * static INSTANCE during Start, so every static method here works only after Start has run, and
 * the last instance to start is the one used. Static helpers let other code force the outside view
 * for a client animation and later restore the inside view. They also read or move the outside
 * camera's target and position transforms, and trigger an immediate DriftCamera update.
 */
using DG.Tweening;
using UnityEngine;

public class City2017CameraMenager : MonoBehaviour
{

	[SerializeField]
	private GameObject cameraOutside;
	[SerializeField]
	private GameObject cameraInside;
	[SerializeField]
	private GameObject cameraGUI;
	[SerializeField]
	private GameObject[] cameraOutsideItems;
	[SerializeField]
	private GameObject[] cameraInsideItems;
	[SerializeField]
	private GameObject[] cameraGUIItems;
	[SerializeField]
	private GameObject carBody;
	[SerializeField]
	private GameObject carInside;
	[SerializeField]
	private Transform cameraOutTarget;
	[SerializeField]
	private Transform cameraOutPosition;
	[SerializeField]
	private Transform cameraOutTargetStart;
	[SerializeField]
	private Transform cameraOutPositionStart;
	public static Vector3 cameraOutTargetLocalPosition;
	public static Vector3 cameraOutPositionLocalPosition;
	[SerializeField]
	private DriftCamera driftCamera;

	/// <summary>
	/// Set in Start; every static method dereferences it.
	/// </summary>
	static City2017CameraMenager INSTANCE;
	/// <summary>
	/// Carries, across a StartClientAnimation/EndClientAnimation pair, whether the inside camera
	/// was active, so the end call can restore it.
	/// </summary>
	static bool wasInside;

	/// <summary>
	/// Each scene starts in the outside view with the exterior body shown and the interior hidden.
	/// </summary>
	void Start()
	{
		INSTANCE = this;
		City2017Stats.SendNewEvent("Camera - Outside - Active");
		carBody.SetActive(true);
		carInside.SetActive(false);
		City2017GameCoreObjects.SetActiveCamera(cameraOutside.GetComponent<Camera>());
		cameraOutside.SetActive(true);
	}

	void Update()
	{

	}

	public void NextCamera()
	{
		// Camera switching is ignored while the car is paused.
		if (City2017CarSettings.carSpotStatus == CarStatus.Pause)
		{
			return;
		}
		City2017Stats.SendNewEvent("HUD - Camera - Press");
		// The branch depends only on whether the outside camera object is active, so the two views
		// alternate on each press.
		if (cameraOutside.activeSelf)
		{
			City2017Stats.SendNewEvent("Camera - Inside - Active");
			cameraOutside.SetActive(false);
			HideItems(cameraOutsideItems);
			cameraInside.SetActive(true);
			ShowItems(cameraInsideItems);
			carBody.SetActive(false);
			carInside.SetActive(true);
			City2017GameCoreObjects.SetActiveCamera(cameraInside.GetComponent<Camera>());
		}
		else
		{
			City2017Stats.SendNewEvent("Camera - Outside - Active");
			cameraOutside.SetActive(true);
			ShowItems(cameraOutsideItems);
			cameraInside.SetActive(false);
			HideItems(cameraInsideItems);
			carBody.SetActive(true);
			carInside.SetActive(false);
			City2017GameCoreObjects.SetActiveCamera(cameraOutside.GetComponent<Camera>());
		}
	}

	private void ShowItems(GameObject[] items)
	{
		foreach (GameObject item in items)
		{
			item.SetActive(true);
		}
	}

	private void HideItems(GameObject[] items)
	{
		foreach (GameObject item in items)
		{
			item.SetActive(false);
		}
	}

	public static void StartClientAnimation()
	{
		// Must be read before the outside view is forced below, otherwise the inside state would
		// be lost and EndClientAnimation could not restore it.
		wasInside = INSTANCE.cameraInside.activeSelf;
		INSTANCE.cameraOutside.SetActive(true);
		INSTANCE.ShowItems(INSTANCE.cameraOutsideItems);
		INSTANCE.cameraInside.SetActive(false);
		INSTANCE.HideItems(INSTANCE.cameraInsideItems);
		INSTANCE.carBody.SetActive(true);
		INSTANCE.carInside.SetActive(false);
		City2017GameCoreObjects.SetActiveCamera(INSTANCE.cameraOutside.GetComponent<Camera>());
	}

	public static void EndClientAnimation()
	{
		// When the animation started from the outside view nothing changes here, since
		// StartClientAnimation already left the outside view active.
		if (wasInside)
		{
			INSTANCE.cameraOutside.SetActive(false);
			INSTANCE.HideItems(INSTANCE.cameraOutsideItems);
			INSTANCE.cameraInside.SetActive(true);
			INSTANCE.ShowItems(INSTANCE.cameraInsideItems);
			INSTANCE.carBody.SetActive(false);
			INSTANCE.carInside.SetActive(true);
			City2017GameCoreObjects.SetActiveCamera(INSTANCE.cameraInside.GetComponent<Camera>());
		}
	}

	public static void RespawnUpdate()
	{
		// Finds the DriftCamera on the outside camera or its parents, unlike FastOutCameraUpdate,
		// which uses the serialized driftCamera field.
		INSTANCE.cameraOutside.GetComponentInParent<DriftCamera>().FastUpdateCamera();
	}

	public static bool CameraInside()
	{
		// Reports the view by the interior model's active state, which every switching method
		// toggles in step with the inside camera.
		return INSTANCE.carInside.activeSelf;
	}

	public static void SetNextCamera()
	{
		INSTANCE.NextCamera();
	}

	/// <summary>
	/// With local true the vector is relative to the transform's parent; otherwise it is a world
	/// position. The flag means the same in the getters and setters below.
	/// </summary>
	public static void SetCameraOutTarget(Vector3 targetPosition, bool local)
	{
		if (local)
		{
			INSTANCE.cameraOutTarget.localPosition = targetPosition;
		}
		else
		{
			INSTANCE.cameraOutTarget.position = targetPosition;
		}
	}

	public static void SetCameraOutPosition(Vector3 cameraPosition, bool local)
	{
		if (local)
		{
			INSTANCE.cameraOutPosition.localPosition = cameraPosition;
		}
		else
		{
			INSTANCE.cameraOutPosition.position = cameraPosition;
		}
	}

	public static Vector3 GetCameraOutTarget(bool local)
	{
		if (local)
		{
			return INSTANCE.cameraOutTarget.localPosition;
		}
		else
		{
			return INSTANCE.cameraOutTarget.position;
		}
	}

	public static Vector3 GetCameraOutPosition(bool local)
	{
		if (local)
		{
			return INSTANCE.cameraOutPosition.localPosition;
		}
		else
		{
			return INSTANCE.cameraOutPosition.position;
		}
	}

	/// <summary>
	/// The Start transforms are only read by this class, never moved.
	/// </summary>
	public static Vector3 GetCameraOutTargetStart(bool local)
	{
		if (local)
		{
			return INSTANCE.cameraOutTargetStart.localPosition;
		}
		else
		{
			return INSTANCE.cameraOutTargetStart.position;
		}
	}

	public static Vector3 GetCameraOutPositionStart(bool local)
	{
		if (local)
		{
			return INSTANCE.cameraOutPositionStart.localPosition;
		}
		else
		{
			return INSTANCE.cameraOutPositionStart.position;
		}
	}
	public static void FastOutCameraUpdate()
	{
		INSTANCE.driftCamera.FastUpdateCamera();
	}
}
