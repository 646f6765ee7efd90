/*
 * Maintenance helpers that walk this object and all of its descendants, including inactive ones.
 * One snaps Euler angles that are close to multiples of 45 degrees. Others count the transforms,
 * delete MeshFilters that have no MeshRenderer beside them, and count transforms with a mirrored
 * scale. The counting and removing helpers return totals for the caller to report.
 */
using UnityEngine;

public class RotationFix : MonoBehaviour {
	void Start () {
	}

	void Update () {
	}

	public void FixRotations()
	{
		Transform[] childTransforms = GetComponentsInChildren<Transform> (true);

		foreach (Transform item in childTransforms) {
			item.transform.localEulerAngles = new Vector3 (GetFixedValue (item.localEulerAngles.x), GetFixedValue (item.localEulerAngles.y), GetFixedValue (item.localEulerAngles.z));
		}
	}

	float GetFixedValue(float angle)
	{
		float value = angle;

		// Angles within 4 degrees of a multiple of 45 are snapped to it. For example, 88.5 rounds
		// to 2 × 45, is 1.5 away, and becomes 90. An angle of 50 is 5 away from 45 and stays 50.
		if (Mathf.Abs (angle - Mathf.RoundToInt (angle / 45.0f) * 45) < 4) {
			value = Mathf.RoundToInt (angle / 45.0f) * 45;
		}
		Debug.Log (value);

		return value;
	}

	public int GetObjectCount()
	{
		Transform[] childTransforms = GetComponentsInChildren<Transform> (true);

		return childTransforms.Length;
	}

	public int RemoveWrongMeshFilter()
	{
		int modified = 0;
		Transform[] childTransforms = GetComponentsInChildren<Transform> (true);

		foreach (Transform item in childTransforms) {
			MeshFilter meshFilter = item.GetComponent<MeshFilter> ();

			if (meshFilter) {
				MeshRenderer meshRenderer = item.GetComponent<MeshRenderer> ();

				if (meshRenderer == null) {
					// DestroyImmediate removes the filter at once. The return value counts each
					// filter removed.
					DestroyImmediate (meshFilter);
					modified++;
				}
			}
		}

		return modified;
	}

	public int CheckInverseScale()
	{
		int invertedCount = 0;
		Transform[] childTransforms = GetComponentsInChildren<Transform> (true);

		foreach (Transform item in childTransforms) {
			// This only counts transforms with any negative scale axis and changes nothing.
			if (item.localScale.x < 0 || item.localScale.y < 0 || item.localScale.z < 0) {
				invertedCount++;
			}
		}

		return invertedCount;
	}
}
