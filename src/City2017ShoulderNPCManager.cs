using UnityEngine;

/// <summary>
/// Hands out pedestrians and tracks the single active shoulder; entering a new one clears the old
/// one's pedestrians.
/// </summary>
public class City2017ShoulderNPCManager : MonoBehaviour {

	[SerializeField]
	private City2017ShoulderManager[] streetObjects;

	[SerializeField]
	private GameObject[] npcObjects;

	private int idp = 0;

	[SerializeField]
	private GameObject activeShoulder;

	[SerializeField]
	private GameObject car;

	private int manIdp = 0;
	private int womanIdp = 0;

	[SerializeField]
	private Vector2[] manTextureOffset;

	[SerializeField]
	private Vector2[] womanTextureOffset;

	private City2017ClientMenager clientMenager;

	[SerializeField]
	private City2017GPS gps;
	
	// Use this for initialization
	void Start () {
		// Replaces the inspector list with child order, which GetMetaPoint depends on.
		streetObjects = GetComponentsInChildren<City2017ShoulderManager> ();
		clientMenager = GetComponent<City2017ClientMenager> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void SetActiveShoulder(GameObject shoulder) {
		
		if (activeShoulder) {
			activeShoulder.GetComponent<City2017ShoulderManager> ().Disable ();
			activeShoulder = null;
		}

		activeShoulder = shoulder;
		GameObject meta = GetMetaPoint (activeShoulder);
	}

	public GameObject GetActiveShoulder() {
		return activeShoulder;
	}

	/// <summary>
	/// Cycles through the prefabs in turn and cycles skin texture offsets, one counter per gender.
	/// </summary>
	public GameObject GetNPC() {

		GameObject tmp = Instantiate (npcObjects [idp]);
		SkinnedMeshRenderer n = tmp.GetComponentInChildren<SkinnedMeshRenderer> ();

		// Gender is decided from the clone name, so the prefab must be named exactly "Man".
		if (tmp.name == "Man(Clone)") {
			n.materials [0].SetTextureOffset ("_MainTex", manTextureOffset [manIdp]);
			manIdp++;

			// Wraps at 8, so each offset array needs at least 8 entries.
			if (manIdp == 8)
				manIdp = 0;
		} else {
			n.materials [0].SetTextureOffset ("_MainTex", womanTextureOffset [womanIdp]);
			womanIdp++;

			if (womanIdp == 8)
				womanIdp = 0;
		}

		idp++;
		if (idp == npcObjects.Length)
			idp = 0;

		return tmp;
	}

	/// <summary>
	/// Returns the shoulder after the given one, wrapping the last to the first; an unknown
	/// shoulder counts as index 0.
	/// </summary>
	public GameObject GetMetaPoint(GameObject startShoulder) {

		int id = 0;
		for (int i = 0, n = streetObjects.Length; i < n; i++) {
			if (startShoulder == streetObjects [i].gameObject) {
				id = i;
				break;
			}
		}
		// Setting -1 makes id + 1 equal 0, the wrap to the first shoulder.
		if (id >= streetObjects.Length - 1)
			id = -1;

		return streetObjects [id + 1].gameObject;
	}
}
