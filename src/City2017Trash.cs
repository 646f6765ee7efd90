using UnityEngine;

/// <summary>
/// Removes itself once it is more than 160 units from the player.
/// </summary>
public class City2017Trash : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	private void FixedUpdate() {

		float distance = Vector3.Distance (transform.position, City2017TrafficManager.player.transform.position);

		if (distance > 160) {
			// Releases a slot in the trash counter before destroying.
			City2017TrashMenager.DestroyTrash ();
			Destroy (gameObject);
			// Further physics steps of this frame must not release the slot again.
			enabled = false;
		}
	}
}
