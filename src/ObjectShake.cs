/*
 * Shake jitters this object's local X and Z around its starting position for a short burst of
 * physics steps, with the red overlay shown during the burst. Afterwards the position is restored
 * and the overlay is hidden.
 */
using UnityEngine;

public class ObjectShake : MonoBehaviour {

	Vector3 startPos;
	Vector3 shake;
	float power = 1.0f;
	int count = 0;
	bool isActive = false;

	[SerializeField]
	GameObject redEffect;

	void Start () {
		startPos = this.transform.localPosition;
		redEffect.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width,Screen.height);
	}

	public void Shake (float magnitude)
	{
		// Power is 0.015 × magnitude, clamped to the range 0.05–0.3. For example, magnitude 10
		// gives 0.15, and 40 would give 0.6 but is capped at 0.3.
		power = 0.3f * magnitude / 20;

		if (power > 0.3f) {
			power = 0.3f;
		}

		if (power < 0.05f) {
			power = 0.05f;
		}

		count = 0;
		isActive = true;

		if (redEffect) {
			redEffect.SetActive (true);
		}
	}

	void FixedUpdate()
	{
		if (isActive) {
			count++;
			shake = Random.insideUnitSphere * power;

			// Count reaches 1 to 14 while shaking, and the 15th step restores the position.
			// Calling Shake again restarts the count.
			if (count < 15) {
				this.transform.localPosition = new Vector3 (startPos.x + shake.x, startPos.y, startPos.z + shake.z);
			} else {
				if (redEffect) {
					redEffect.SetActive (false);
				}

				isActive = false;
				this.transform.localPosition = startPos;
			}
		}
	}
}
