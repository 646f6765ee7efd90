using UnityEngine;

public class City2017TrafficCarAxis : MonoBehaviour {
	[SerializeField]
	public Transform startPoint;

	[SerializeField]
	public Transform targetPoint;

	private Transform frontStartPoint;
	private Transform frontTargetPoint;

	public City2017TrafficLineType lineType;
	public City2017TrafficLineSideType lineSideType;

	/// <summary>
	/// Distance covered on the current segment in world units. Next resets it to 0, and Start seeds
	/// it with startDistance.
	/// </summary>
	private float travel;
	/// <summary>
	/// Length of the current segment. For lines and mountains it is the straight distance; for
	/// curves it is the quarter-circle arc length. Progress divides travel by it.
	/// </summary>
	private float distance;
	private float radius;

	/// <summary>
	/// Base angle of the arc in radians: the generator's Y rotation, negated. Segments on the Right
	/// side add 90 degrees to it.
	/// </summary>
	private float courveExtraAngle;

	public bool isLeft;
	public bool isFront;
	public bool isLeftSite;
	public float startDistance;

	public bool isBigCross;
	public bool isTwoLine;
	public bool isLeftLine;
	/// <summary>
	/// Set once per segment when the default arc start does not match where the object is, or where
	/// the segment ends. It reverses the arc direction until Next clears it.
	/// </summary>
	public bool courveTypeTwo;
	public bool hardInverse;

	public float speed = 1f;

	private Vector3 circleCenter;
	private Vector3 startPosition;
	private Vector3 targetPosition;
	
	private Vector3 courvePosition;

	/// <summary>
	/// Label of the curve branch last taken. Only the Normal-side curve cases write it.
	/// </summary>
	public string stringType = "";

	private Vector3 progressPosition;

	void Start () {
		// Hides this object's mesh and resets its scale, so only its position is driven from here
		// on.
		MeshRenderer meshRenderer = GetComponent<MeshRenderer> ();
		meshRenderer.enabled = false;

		transform.localScale = new Vector3 (1, 1, 1);

		// The first segment is classified as straight, whatever it is.
		lineType = City2017TrafficLineType.Line;

		startPosition = startPoint.transform.position;
		// The inspector value of targetPoint is replaced by the last point in the start point's
		// group.
		targetPoint = GetLastPoint(startPoint);
		targetPosition = targetPoint.transform.position;

		if (lineType == City2017TrafficLineType.Courve) {
			courvePosition = startPoint.parent.parent.GetComponent<City2017TrafficLineGenerator>().helper.transform.position;
			courveExtraAngle = -startPoint.parent.parent.eulerAngles.y * Mathf.Deg2Rad;
			radius = Vector3.Distance (startPosition, courvePosition);
			distance = 90.0f * Mathf.Deg2Rad * radius;
		}

		if (lineType == City2017TrafficLineType.Line) {
			distance = Vector3.Distance (startPosition, targetPoint.position);
		}

		// A nonzero startDistance begins partway along the first segment. If startDistance is at
		// least the segment length, the first FixedUpdate moves straight on to the next segment.
		travel = startDistance;
	}

	void Update () {
	}

	void FixedUpdate()
	{
		// A speed of zero freezes the object where it is.
		if (speed == 0) {
			return;
		}

		// Inside FixedUpdate, Time.deltaTime returns the fixed time step, so the movement does not
		// depend on frame rate.
		travel += Time.deltaTime * speed;
		
		// progress is the fraction along the current segment, from 0 to 1. For example, travel 5
		// over a distance of 20 gives 0.25.
		float progress = (travel / distance);
	
		
		// The overshoot past 1 is discarded. The object is placed at the start of the new segment
		// on this step.
		if (progress >= 1f) {
			Next();
			progress = 0;
		}
		
		// By default the height is the segment's start height; only the Mountain case replaces it.
		progressPosition.y = startPosition.y;
	
		if (lineType == City2017TrafficLineType.Courve) {
			// This is a quarter-circle around the helper, sweeping 90 degrees as progress goes from 0 to
			// 1. The base angle follows the segment's Y rotation, negated because Unity rotates
			// clockwise seen from above while cos and sin run anticlockwise. The branches below
			// may override this default.
			progressPosition.x = courvePosition.x + radius * Mathf.Cos (courveExtraAngle + 90 * Mathf.Deg2Rad * (1f - progress));
			progressPosition.z = courvePosition.z + radius * Mathf.Sin (courveExtraAngle + 90 * Mathf.Deg2Rad * (1f - progress));
		}

		// The nested cases pick a quadrant and a direction. The term 90·(1−progress) runs from
		// base+90° down to the base angle, and 90·progress runs the other way. For example, with
		// base 0 and radius 4, the (1−progress) form starts at (cx, cz+4) when progress is 0 and
		// ends at (cx+4, cz) when progress is 1.
		if (lineType == City2017TrafficLineType.Courve && !isBigCross) {
			if (lineSideType == City2017TrafficLineSideType.Normal) {
				if (isLeft) {
					if (isLeftSite) {
						stringType = "Courve 1";
						if (isTwoLine) {
							if (isLeftLine) {
								progressPosition.x = courvePosition.x + radius * Mathf.Cos (courveExtraAngle + 90 * Mathf.Deg2Rad * (1f - progress));
								progressPosition.z = courvePosition.z + radius * Mathf.Sin (courveExtraAngle + 90 * Mathf.Deg2Rad * (1f - progress));
							} else {
								progressPosition.x = courvePosition.x + radius * Mathf.Cos (courveExtraAngle + 90 * Mathf.Deg2Rad * (progress));
								progressPosition.z = courvePosition.z + radius * Mathf.Sin (courveExtraAngle + 90 * Mathf.Deg2Rad * (progress));
							}
						} else {
							progressPosition.x = courvePosition.x + radius * Mathf.Cos (courveExtraAngle + 90 * Mathf.Deg2Rad * (1f - progress));
							progressPosition.z = courvePosition.z + radius * Mathf.Sin (courveExtraAngle + 90 * Mathf.Deg2Rad * (1f - progress));
						}
					} else if (isLeftLine) {
						stringType = "Courve 2";
						progressPosition.x = courvePosition.x + radius * Mathf.Cos (courveExtraAngle + 90 * Mathf.Deg2Rad - 90 * Mathf.Deg2Rad * (progress));
						progressPosition.z = courvePosition.z + radius * Mathf.Sin (courveExtraAngle + 90 * Mathf.Deg2Rad - 90 * Mathf.Deg2Rad * (progress));
					} else {
						stringType = "Courve 3";
						if (courveTypeTwo) {
							progressPosition.x = courvePosition.x + radius * Mathf.Cos (courveExtraAngle + 90 * Mathf.Deg2Rad * (progress));
							progressPosition.z = courvePosition.z + radius * Mathf.Sin (courveExtraAngle + 90 * Mathf.Deg2Rad * (progress));
						} else {
							// Progress is exactly 0 only on the first step of a segment. At that
							// point the object still sits at the end of the previous segment. If
							// that spot is more than 5 units from the default arc start, the arc
							// is reversed.
							if (progress == 0) {
								Vector3 expected = new Vector3 (courvePosition.x + radius * Mathf.Cos (courveExtraAngle + 90 * Mathf.Deg2Rad - 90 * Mathf.Deg2Rad * (progress)), startPosition.y, courvePosition.z + radius * Mathf.Sin (courveExtraAngle + 90 * Mathf.Deg2Rad - 90 * Mathf.Deg2Rad * (progress)));
								if (Vector3.Distance (expected, gameObject.transform.position) > 5) {
									hardInverse = true;
								}
							}

							// When reversed, the angle runs from the base angle up to base+90°
							// instead of from base+90° down.
							if (hardInverse) {
								progressPosition.x = courvePosition.x + radius * Mathf.Cos (courveExtraAngle + 90 * Mathf.Deg2Rad - 90 * Mathf.Deg2Rad * (1f - progress));
								progressPosition.z = courvePosition.z + radius * Mathf.Sin (courveExtraAngle + 90 * Mathf.Deg2Rad - 90 * Mathf.Deg2Rad * (1f - progress));
							} else {
								progressPosition.x = courvePosition.x + radius * Mathf.Cos (courveExtraAngle + 90 * Mathf.Deg2Rad - 90 * Mathf.Deg2Rad * (progress));
								progressPosition.z = courvePosition.z + radius * Mathf.Sin (courveExtraAngle + 90 * Mathf.Deg2Rad - 90 * Mathf.Deg2Rad * (progress));
							}
						}
					}
				} else if (isLeftSite) {
					stringType = "Courve 4";
					if (isTwoLine) {
						if (isLeftLine) {
							progressPosition.x = courvePosition.x + radius * Mathf.Cos (courveExtraAngle + 90 * Mathf.Deg2Rad + 90 * Mathf.Deg2Rad * (progress));
							progressPosition.z = courvePosition.z + radius * Mathf.Sin (courveExtraAngle + 90 * Mathf.Deg2Rad + 90 * Mathf.Deg2Rad * (progress));
						} else {
							progressPosition.x = courvePosition.x + radius * Mathf.Cos (courveExtraAngle + 90 * Mathf.Deg2Rad + 90 * Mathf.Deg2Rad * (1f - progress));
							progressPosition.z = courvePosition.z + radius * Mathf.Sin (courveExtraAngle + 90 * Mathf.Deg2Rad + 90 * Mathf.Deg2Rad * (1f - progress));
						}
					} else {
						progressPosition.x = courvePosition.x + radius * Mathf.Cos (courveExtraAngle + 90 * Mathf.Deg2Rad + 90 * Mathf.Deg2Rad * (progress));
						progressPosition.z = courvePosition.z + radius * Mathf.Sin (courveExtraAngle + 90 * Mathf.Deg2Rad + 90 * Mathf.Deg2Rad * (progress));
					}
				} else if (isLeftLine) {
					stringType = "Courve 5";
					progressPosition.x = courvePosition.x + radius * Mathf.Cos (courveExtraAngle + 90 * Mathf.Deg2Rad + 90 * Mathf.Deg2Rad * (progress));
					progressPosition.z = courvePosition.z + radius * Mathf.Sin (courveExtraAngle + 90 * Mathf.Deg2Rad + 90 * Mathf.Deg2Rad * (progress));
				} else if (courveTypeTwo) {
					stringType = "Courve 6a";
					progressPosition.x = courvePosition.x + radius * Mathf.Cos (courveExtraAngle + 180 * Mathf.Deg2Rad - 90 * Mathf.Deg2Rad * (progress));
					progressPosition.z = courvePosition.z + radius * Mathf.Sin (courveExtraAngle + 180 * Mathf.Deg2Rad - 90 * Mathf.Deg2Rad * (progress));
				} else {
					stringType = "Courve 6b";
					// This is the same continuity check as Courve 3, applied to the start of the
					// second quadrant.
					if (progress == 0) {
						Vector3 expected = new Vector3 (courvePosition.x + radius * Mathf.Cos (courveExtraAngle + 90 * Mathf.Deg2Rad + 90 * Mathf.Deg2Rad * (progress)), startPosition.y, courvePosition.z + radius * Mathf.Sin (courveExtraAngle + 90 * Mathf.Deg2Rad + 90 * Mathf.Deg2Rad * (progress)));
						if (Vector3.Distance (expected, gameObject.transform.position) > 5) {
							hardInverse = true;
						}
					}

					if (hardInverse) {
						progressPosition.x = courvePosition.x + radius * Mathf.Cos (courveExtraAngle + 90 * Mathf.Deg2Rad + 90 * Mathf.Deg2Rad * (1f - progress));
						progressPosition.z = courvePosition.z + radius * Mathf.Sin (courveExtraAngle + 90 * Mathf.Deg2Rad + 90 * Mathf.Deg2Rad * (1f - progress));
					} else {
						progressPosition.x = courvePosition.x + radius * Mathf.Cos (courveExtraAngle + 90 * Mathf.Deg2Rad + 90 * Mathf.Deg2Rad * (progress));
						progressPosition.z = courvePosition.z + radius * Mathf.Sin (courveExtraAngle + 90 * Mathf.Deg2Rad + 90 * Mathf.Deg2Rad * (progress));
					}
				}
			} else if (lineSideType == City2017TrafficLineSideType.Right) {
				// Right-side curves sweep the first quadrant from base+90° down to the base angle,
				// around a centre that Next recomputed.
				progressPosition.x = courvePosition.x + radius * Mathf.Cos (courveExtraAngle + 90 * Mathf.Deg2Rad * (1f - progress));
				progressPosition.z = courvePosition.z + radius * Mathf.Sin (courveExtraAngle + 90 * Mathf.Deg2Rad * (1f - progress));
			}else if (lineSideType == City2017TrafficLineSideType.Left) {
				// This compares the segment's target with the arc point at the base angle. If they
				// are more than 2 apart, the second quadrant is used instead.
				if (progress == 0) {
					Vector3 courveStart = new Vector3 ();
					courveStart.x = courvePosition.x + radius * Mathf.Cos (courveExtraAngle);
					courveStart.y = startPosition.y;
					courveStart.z = courvePosition.z + radius * Mathf.Sin (courveExtraAngle);

					if (Vector3.Distance (targetPosition, courveStart) > 2) {
						hardInverse = true;
					}
				}

				if (hardInverse) {
					progressPosition.x = courvePosition.x + radius * Mathf.Cos (courveExtraAngle + 90 * Mathf.Deg2Rad + 90 * Mathf.Deg2Rad * (progress));
					progressPosition.z = courvePosition.z + radius * Mathf.Sin (courveExtraAngle + 90 * Mathf.Deg2Rad + 90 * Mathf.Deg2Rad * (progress));
				} else {
					progressPosition.x = courvePosition.x + radius * Mathf.Cos (courveExtraAngle + 90 * Mathf.Deg2Rad * (1f - progress));
					progressPosition.z = courvePosition.z + radius * Mathf.Sin (courveExtraAngle + 90 * Mathf.Deg2Rad * (1f - progress));
				}
			}
		}
			
		// Straight segments interpolate only X and Z. Y keeps the start height, or comes from the
		// raycast below for mountains.
		if (lineType == City2017TrafficLineType.Line || lineType == City2017TrafficLineType.Mountain) {
			Vector3 linePosition = Vector3.Lerp(startPosition, targetPosition, progress);
			progressPosition.x = linePosition.x;
			progressPosition.z = linePosition.z;
		}

		if (lineType == City2017TrafficLineType.Mountain) {
			RaycastHit hit;
			float rayDistance = 100f;
			Vector3 rayDirection = new Vector3 (0, -1, 0);
			// Only layer 13 is hit. The ray starts 50 above and reaches 100 down, so ground within
			// 50 below the start height is found. On a miss the car keeps the start height.
			int layerMask = 1 << 13;

			if (Physics.Raycast (new Vector3 (progressPosition.x, progressPosition.y + 50, progressPosition.z), rayDirection, out hit, rayDistance, layerMask))
				progressPosition.y = hit.point.y;
		}
		
		// The position is written once per step, after every case has had its chance to set it.
		transform.gameObject.transform.position = progressPosition;
	}

	/// <summary>
	/// Later checks in this method override earlier ones. A height-based Mountain becomes Courve
	/// when a helper exists, and crossing groups can set it back to Line. The final distance then
	/// depends on the type that remains.
	/// </summary>
	private void Next()
	{
		// Per-segment flags are cleared before reclassifying. isLeftSite and startDistance are not
		// cleared here.
		isLeft = false;
		isTwoLine = false;
		isLeftLine = false;
		isBigCross = false;
		courveTypeTwo = false;

		lineType = City2017TrafficLineType.Line;
		lineSideType = City2017TrafficLineSideType.Normal;
		hardInverse = false;

		travel = 0;
		// The next start is the point that follows the current target, according to
		// City2017TrafficPoint. The new target is the last point in that start point's group.
		startPoint = targetPoint.gameObject.GetComponent<City2017TrafficPoint>().GetNextPoint();
		targetPoint = GetLastPoint(startPoint);

		startPosition = startPoint.transform.position;
		targetPosition = targetPoint.transform.position;

		// Set for this segment when the group after the target has no "Line 4".
		if (targetPoint && targetPoint.gameObject.GetComponent<City2017TrafficPoint>().GetNextPoint() && targetPoint.gameObject.GetComponent<City2017TrafficPoint>().GetNextPoint().parent.parent.Find("Line 4") == null) {
			isTwoLine = true;
		}

		if (startPoint.parent.parent.Find("Line 6") != null) {
			isBigCross = true;
		}

		Vector2 startHeight = new Vector2(0, startPosition.y);
		Vector2 targetHeight = new Vector2(0, targetPosition.y);
		// Only the Y values differ in these two vectors, so this is the absolute height change.
		// For example, start y 2 and target y 15 differ by 13, which is more than 10, so the
		// segment becomes Mountain.
		float heightDifference = Vector2.Distance(startHeight, targetHeight);
		if (heightDifference>10 || startPoint.parent.parent.GetComponent<City2017TrafficLineGenerator>().findGround)
		{
			lineType = City2017TrafficLineType.Mountain;
		}
		
		// A generator with a helper makes the segment a curve centred on the helper. A helper with
		// negative local X marks the curve as left.
		if (startPoint.parent.parent.GetComponent<City2017TrafficLineGenerator>().helper) {
		
			Vector3 helperLocalPosition = startPoint.parent.parent.GetComponent<City2017TrafficLineGenerator>().helper.transform.localPosition;

			if (helperLocalPosition.x < 0) {
				isLeft = true;
			}

			courveExtraAngle = -startPoint.parent.parent.eulerAngles.y * Mathf.Deg2Rad;

			lineType = City2017TrafficLineType.Courve;
			courvePosition = startPoint.parent.parent.GetComponent<City2017TrafficLineGenerator>().helper.transform.position;
			radius = Vector3.Distance (startPosition, courvePosition);
			// This is the arc length of 90 degrees: a radius of 4 gives about 6.28.
			distance = 90.0f * Mathf.Deg2Rad * radius;

			if (isTwoLine && targetPoint.gameObject.GetComponent<City2017TrafficPoint>().GetNextPoint().parent.name == "Line 1") {
				isLeftLine = true;
			}

			if (isLeft && !isLeftSite && !isLeftLine && !isTwoLine) {
				if (targetPoint.gameObject.GetComponent<City2017TrafficPoint>().GetNextPoint().parent.name == "Line 3" || targetPoint.gameObject.GetComponent<City2017TrafficPoint>().GetNextPoint().parent.name == "Line 4") {
					courveTypeTwo = true;
				}
			}

			if (!isLeft && !isLeftSite && !isLeftLine && !isTwoLine) {
				if (targetPoint.gameObject.GetComponent<City2017TrafficPoint>().GetNextPoint().parent.name == "Line 3" || targetPoint.gameObject.GetComponent<City2017TrafficPoint>().GetNextPoint().parent.name == "Line 4") {
					courveTypeTwo = true;
				}
			}
		}

		if (isBigCross) {
			if (startPoint.parent.name == "Line 6") {
				lineType = City2017TrafficLineType.Line;
			}

			if (startPoint.parent.name == "Line 5") {
				lineType = City2017TrafficLineType.Line;
			}

			if (startPoint.parent.name == "Line 1" || startPoint.parent.name == "Line 2") {
				lineSideType = City2017TrafficLineSideType.Left;
			}

			if (startPoint.parent.name == "Line 3" || startPoint.parent.name == "Line 4") {
				lineSideType = City2017TrafficLineSideType.Right;
				courveExtraAngle += 90 * Mathf.Deg2Rad;
				// The shared helper is moved to local (3.71, 0, 0) only long enough to read its
				// world position as the arc centre and radius. It is then restored, so anything
				// else reading the helper sees it unchanged.
				Vector3 helperLocalPosition = startPoint.parent.parent.GetComponent<City2017TrafficLineGenerator>().helper.transform.localPosition;
				startPoint.parent.parent.GetComponent<City2017TrafficLineGenerator>().helper.transform.localPosition = new Vector3(3.71f, 0, 0);
				courvePosition = new Vector3(startPoint.parent.parent.GetComponent<City2017TrafficLineGenerator>().helper.transform.position.x, startPoint.parent.parent.GetComponent<City2017TrafficLineGenerator>().helper.transform.position.y, startPoint.parent.parent.GetComponent<City2017TrafficLineGenerator>().helper.transform.position.z);;
				radius = Vector3.Distance (startPoint.transform.position, startPoint.parent.parent.GetComponent<City2017TrafficLineGenerator>().helper.transform.position);
				distance = 90.0f * Mathf.Deg2Rad * radius;
				startPoint.parent.parent.GetComponent<City2017TrafficLineGenerator>().helper.transform.localPosition = helperLocalPosition;
			}
		} else if ((isTwoLine && startPoint.gameObject.GetComponent<City2017TrafficPoint>().GetNextPoint().parent.parent.Find("Line 3") != null) || startPoint.gameObject.GetComponent<City2017TrafficPoint>().GetNextPoint().parent.parent.Find("Line 5") != null) {
			if (startPoint.parent.name == "Line 5") {
				lineType = City2017TrafficLineType.Line;
			}

			if (startPoint.parent.name == "Line 4") {
				lineType = City2017TrafficLineType.Line;
			}

			if (startPoint.parent.name == "Line 3") {
				lineType = City2017TrafficLineType.Line;
			}

			if (startPoint.parent.name == "Line 2") {
				lineSideType = City2017TrafficLineSideType.Right;
				courveExtraAngle += 90 * Mathf.Deg2Rad;
				Vector3 helperLocalPosition = startPoint.parent.parent.GetComponent<City2017TrafficLineGenerator>().helper.transform.localPosition;
				startPoint.parent.parent.GetComponent<City2017TrafficLineGenerator>().helper.transform.localPosition = new Vector3(3.71f, 0, 0);
				courvePosition = new Vector3(startPoint.parent.parent.GetComponent<City2017TrafficLineGenerator>().helper.transform.position.x, startPoint.parent.parent.GetComponent<City2017TrafficLineGenerator>().helper.transform.position.y, startPoint.parent.parent.GetComponent<City2017TrafficLineGenerator>().helper.transform.position.z);
				radius = Vector3.Distance (startPoint.transform.position, startPoint.parent.parent.GetComponent<City2017TrafficLineGenerator>().helper.transform.position);
				distance = 90.0f * Mathf.Deg2Rad * radius;
				startPoint.parent.parent.GetComponent<City2017TrafficLineGenerator>().helper.transform.localPosition = helperLocalPosition;
			}

			if (startPoint.parent.name == "Line 1") {
				lineSideType = City2017TrafficLineSideType.Left;
			}
		}

		// A curve keeps the arc length set above; anything else runs the straight distance.
		if (lineType != City2017TrafficLineType.Courve)
			distance = Vector3.Distance (startPosition, targetPoint.position);
	}

	/// <summary>
	/// Returns the last City2017TrafficPoint found under the point's parent, in
	/// GetComponentsInChildren order. If no such component exists, indexing the empty array throws.
	/// </summary>
	private Transform GetLastPoint(Transform point)
	{
		City2017TrafficPoint[] points = point.transform.parent.GetComponentsInChildren<City2017TrafficPoint> ();
		return points[points.Length - 1].transform;
	}
}
