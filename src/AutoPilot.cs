using UnityEngine;

public class AutoPilot : MonoBehaviour {

	public GameObject target;

	private int id;

    [SerializeField]
    private Vector3[] position;
    [SerializeField]
    private Quaternion[] rotation;

    private int count = 10000;

    public bool record;

	public bool play;

	// Use this for initialization
	void Start () {
		// Buffers are allocated only when recording; playback uses the serialized arrays, which
		// need count entries.
		if (record) {
			position = new Vector3[count];
			rotation = new Quaternion[count];
		}
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Runs per physics step, so playback advances at the same rate frames were recorded.
	/// </summary>
	void FixedUpdate () {
		if (record) {
			RecordPosition (target.transform.position, target.transform.rotation);
		} else {
			if (play) {
				// Increment comes first, so playback continues from frame 1 after StartAutoPlay
				// placed frame 0; at count or at the first slot never recorded (its rotation is
				// all zero) it stops on the last recorded frame.
				id ++;
                if ( id >= count || rotation [id].Equals (new Quaternion ()) ) {
                    play = false;
                    id --;
                }
				target.transform.position = position [id];
				target.transform.rotation = rotation [id];
			}
		}
	}

	//record
	public void RecordPosition( Vector3 pos, Quaternion rot ) {
        // Once full, later frames are dropped; the warning fires when the last slot is written.
        if (id >= count)
        {
            return;
        }
        if (id == count-1) {
            Debug.LogWarning( "Recorded max" );
        }
		position [id] = pos;
		rotation [id] = rot;
		id ++;
	}

	//play
	public void StartAutoPlay() {
		id = 0;
		target.transform.position = position[0];
		target.transform.rotation = rotation[0];
		play = true;
	}

	public float GetFrameId() {
		return id;
	}

    public int GetCount() {
        return count;
    }
}
