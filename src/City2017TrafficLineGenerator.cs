using UnityEngine;

public class City2017TrafficLineGenerator : MonoBehaviour {

	/// <summary>
	/// Selects four lanes instead of two in each method that counts lanes. CreateCourve ignores it
	/// when twoSite is set, and CreateBigCrossCourve always builds four.
	/// </summary>
	[SerializeField]
	public bool isFourLine;

	[SerializeField]
	private float length;

	/// <summary>
	/// The curve builders use this as the angle step in radians, so it must be positive. With the
	/// default of 50 a curve gets only two points, at angle 0 and at the clamped quarter turn.
	/// CreateLines reads it too, before setting its point count to 1.
	/// </summary>
	[SerializeField]
    private float resolution = 50f;

	/// <summary>
	/// Next piece along the road. Most connect methods return early when it is null, and the
	/// two-sided joins read its lanes by name.
	/// </summary>
	[SerializeField]
	private GameObject toConnect;

	/// <summary>
	/// Previous piece. The two-sided builders and connectors read its lanes directly, so it must be
	/// set before they run.
	/// </summary>
	[SerializeField]
    private GameObject prevConnect;

    [SerializeField]
    private GameObject centerConnect;

	/// <summary>
	/// When set, CreateLines drops each new point onto the surface below it.
	/// </summary>
	[SerializeField]
	public bool findGround;

    /// <summary>
    /// Its local position sets the curve. Its distance from the local origin is the radius, and a
    /// negative x selects the left-hand layout.
    /// </summary>
    [SerializeField]
    public GameObject helper;

    /// <summary>
    /// Marks a piece joined on both sides. CreateCourve then keeps two arc lanes and calls
    /// CreateLinesTwoSide, and ConectLines hands over to ConectLinesTwoSide.
    /// </summary>
    [SerializeField]
    public bool twoSite;

    /// <summary>
    /// Set true by CheckConnect and CheckConnectPosition when every tested join matches; nothing
    /// here sets it back to false.
    /// </summary>
    public bool isChecked;
    public int npcCounter;
    /// <summary>
    /// Reset to false at the start of each check and set true when any tested join is more than
    /// 0.0009 units apart.
    /// </summary>
    public bool isAutoFalse;
    /// <summary>
    /// Mesh that AddRenderer puts on each lane and point so they can be seen.
    /// </summary>
    public Mesh sphere;

    [SerializeField]
    private GameObject leftCrossLine;
    [SerializeField]
    private GameObject centerCrossLine;
    [SerializeField]
    private GameObject rightCrossLine;


    // Use this for initialization
    void Start () {
        // At play time, strips the helper's collider, renderer and mesh filter so that only its
        // transform is left. A missing helper is skipped.
        if(helper)
        {
            Destroy(helper.GetComponent<SphereCollider>());
            Destroy(helper.GetComponent<Renderer>());
            Destroy(helper.GetComponent<MeshFilter>());
        }
		
	}

    /// <summary>
    /// Rebuilds the lanes as quarter-circle arcs centred on the helper's position. Each lane's
    /// radius is the helper's distance from this object's origin plus a per-lane laneOffset. Points
    /// are stepped by resolution radians from 0 up to a quarter turn, and each point links to the
    /// next. The last point of each lane is left for the connect methods to link.
    /// </summary>
    public void CreateCourve()
    {
        // Clears the old lanes first so that the name lookups below and in the connect methods
        // find only the new ones.
        RemoveAll();
        float radius = Vector3.Distance(Vector3.zero, helper.transform.localPosition);
        float angleStep = resolution;
        float tempRadius = radius;
        // Two lanes by default. Only a one-sided four-lane piece gets four, because a two-sided
        // piece adds its other lanes in CreateLinesTwoSide.
        int countLine = 2;

        if (isFourLine && !twoSite)
        {
            countLine = 4;
        }

        bool isLeft = false;

        // A helper to the left of the origin selects the mirrored formulas further down.
        if (helper.transform.localPosition.x < 0)
        {
            isLeft = true;
        }

        for (int i = 0; i < countLine; i++)
        {

            // A cube with its collider, renderer and filter removed serves as an empty lane
            // container that holds only a transform.
            GameObject line = GameObject.CreatePrimitive(PrimitiveType.Cube);
            DestroyImmediate(line.GetComponent<BoxCollider>());
            DestroyImmediate(line.GetComponent<MeshRenderer>());
            DestroyImmediate(line.GetComponent<MeshFilter>());
            line.name = "Line " + (i + 1);
            line.transform.parent = transform;
            // Lanes sit 7.5 apart to the left of the origin: with two lanes x is -11.25 and -3.75,
            // with four it is -26.25, -18.75, -11.25 and -3.75.
            line.transform.localPosition = new Vector3(-3.75f + (countLine - 1) * (-7.5f) + 7.5f * i, 0, 0);

            // A yaw of -90 turns the lane so that its local x runs along the parent's z axis.
            line.transform.localEulerAngles = new Vector3(0, -90, 0);

            GameObject prevPoint = null;
            int idp = 1;
            // The bound is one step past π/2, so the last pass always reaches π/2 or beyond and
            // gets clamped. With resolution 0.5 the angles are 0, 0.5, 1.0, 1.5 and 2.0, the last
            // clamped to π/2, giving five points.
            for (float angle = 0; angle <= (Mathf.PI / 2) + angleStep; angle += angleStep)
            {
                float clampedAngle = angle;
                if (clampedAngle >= (Mathf.PI / 2))
                {
                    clampedAngle = Mathf.PI / 2;
                }
          
                // Per-lane radius offset. In the right-hand layout with two lanes, lane 0 gets
                // 11.75 and lane 1 gets 4.25. The left-hand layout gives -11.25 and -3.75.
                float laneOffset = -3.25f + 7.5f * (countLine - i);

                if (isLeft)
                {
                    laneOffset = 3.75f - 7.5f * (countLine - i);
                }

                // First half in the right-hand layout: with r the radius plus laneOffset, the arc
                // runs from (0, r) at angle 0 to (-r, 0) at π/2.
                float x = (tempRadius + laneOffset) * Mathf.Cos(clampedAngle + Mathf.PI / 2);
                float z = (tempRadius + laneOffset) * Mathf.Sin(clampedAngle + Mathf.PI / 2);

                // The second half of the lanes runs another way. Without twoSite it goes from (-r,
                // 0) back to (0, r); with twoSite it goes from (0, r) to (r, 0).
                if(i >= countLine/2)
                {
                    if (twoSite)
                    {
                        x = (tempRadius + laneOffset) * Mathf.Cos((Mathf.PI / 2) - clampedAngle);
                        z = (tempRadius + laneOffset) * Mathf.Sin((Mathf.PI / 2) - clampedAngle);
                    }
                    else
                    {
                        x = (tempRadius + laneOffset) * Mathf.Cos(Mathf.PI - clampedAngle);
                        z = (tempRadius + laneOffset) * Mathf.Sin(Mathf.PI - clampedAngle);
                    }
                }

                // The left-hand branch overwrites the values above, so it alone decides the final
                // position whenever isLeft is set. Its first half runs from (0, r) to (r, 0).
                if (isLeft)
                {
                    x = (tempRadius + laneOffset) * Mathf.Cos((Mathf.PI / 2) - clampedAngle);
                    z = (tempRadius + laneOffset) * Mathf.Sin((Mathf.PI / 2) - clampedAngle);

                    if (i >= countLine / 2)
                    {
                        // The two-sided left second half ignores the radius and draws a fixed arc
                        // of radius 7.5 centred at (22.5, 0), from (15, 0) to (22.5, 7.5).
                        if (twoSite)
                        {
                            laneOffset = 7.5f;
                            x = 22.5f + laneOffset * Mathf.Cos((Mathf.PI) - clampedAngle);
                            z = (laneOffset) * Mathf.Sin((Mathf.PI) - clampedAngle);
                        }
                        else
                        {
                            // The one-sided left second half runs from (r, 0) to (0, r), opposite
                            // to the first half.
                            x = (tempRadius + laneOffset) * Mathf.Cos(clampedAngle);
                            z = (tempRadius + laneOffset) * Mathf.Sin(clampedAngle);
                        }
                    }
                }

                Vector3 pos = new Vector3(x, 0, z);

                GameObject point = GameObject.CreatePrimitive(PrimitiveType.Sphere);

                DestroyImmediate(point.GetComponent<SphereCollider>());
                point.AddComponent<City2017TrafficPoint>();

                // idp is stored one higher than the number in the name, so Traffic Point 1 carries
                // idp 2.
                point.GetComponent<City2017TrafficPoint>().idp = idp + 1;

                // Setting localPosition while the point is parented to the helper places it in the
                // helper's frame. Reparenting it to the lane afterwards keeps that world position.
                point.transform.parent = helper.transform;
                point.transform.localPosition = pos;
                point.name = "Traffic Point " + idp;

                point.transform.parent = line.transform;

                idp++;

                // Each point after the first becomes the only successor of the point before it, so
                // a lane reads as a singly linked chain starting at Traffic Point 1.
                if (prevPoint)
                {
                    prevPoint.GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
                    prevPoint.GetComponent<City2017TrafficPoint>().nextPoint[0] = point.transform;
                }

                prevPoint = point;
            }
        }

        // A two-sided piece also needs the bridging lanes, which read toConnect and prevConnect.
        if (twoSite)
        {
            CreateLinesTwoSide();
        }
    }

	/// <summary>
	/// Rebuilds the lanes as straight segments of the set length along the parent's z axis. The
	/// first half of the lanes runs from local x = length down to 0 and the second half from 0 up
	/// to length, so the two halves carry traffic in opposite directions.
	/// </summary>
	public void CreateLines()
    {
        RemoveAll();
        int countLine = 2;

        if (isFourLine)
        {
            countLine = 4;
        }


        for (int i = 0; i < countLine; i++)
        {

            GameObject line = GameObject.CreatePrimitive(PrimitiveType.Cube);
            DestroyImmediate(line.GetComponent<BoxCollider>());
            DestroyImmediate(line.GetComponent<MeshRenderer>());
            DestroyImmediate(line.GetComponent<MeshFilter>());
            line.name = "Line " + (i + 1);
            line.transform.parent = transform;
            line.transform.localPosition = new Vector3(-3.75f + (countLine - 1) * (-7.5f) + 7.5f * i, 0, 0);


            line.transform.localEulerAngles = new Vector3(0, -90, 0);

            int countPoint = Mathf.FloorToInt(length / resolution);
            countPoint = 1;

            GameObject prevPoint = null;
            // The loop makes countPoint + 1 points, so each lane gets two: Traffic Point 1 and
            // Traffic Point 2.
            for (int j = 0; j < countPoint + 1; j++)
            {

                GameObject point = GameObject.CreatePrimitive(PrimitiveType.Sphere);

                DestroyImmediate(point.GetComponent<SphereCollider>());
                point.AddComponent<City2017TrafficPoint>();

                // Unlike the curve builders, idp here matches the number in the name.
                point.GetComponent<City2017TrafficPoint>().idp = j + 1;

                point.transform.parent = line.transform;
                point.name = "Traffic Point " + (j + 1);

                // With length 100, a second-half lane gets its points at 0 and 100, and a
                // first-half lane gets them at 100 and 0.
                if (i >= countLine / 2)
                {
                    point.transform.localPosition = new Vector3((length / countPoint) * j, 0, 0);
                }
                else
                {
                    point.transform.localPosition = new Vector3(length - (length / countPoint) * j, 0, 0);
                }

                // Drops each point onto whatever the downward ray hits within 100 units; with
                // nothing below, the point stays.
                if (findGround)
                {
                    RaycastHit hit;
                    float dist = 100.0f;
                    Vector3 dir = new Vector3(0, -1, 0);
                    Vector3 pos = point.transform.position;
                    if (Physics.Raycast(new Vector3(pos.x, point.transform.position.y, point.transform.position.z), dir, out hit, dist))
                        point.transform.position = hit.point;
                }

                // Only Traffic Point 1 gets a link here. Traffic Point 2 is left for ConectLines.
                if (prevPoint)
                {
                    prevPoint.GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
                    prevPoint.GetComponent<City2017TrafficPoint>().nextPoint[0] = point.transform;
                }

                prevPoint = point;
            }
        }

    }

	/// <summary>
	/// Links this piece's straight lanes to those of toConnect, matching Line i to Line i. For the
	/// first half, toConnect's last point leads into this lane's first point. For the second half,
	/// this lane's last point leads into toConnect's first point. Only links are set; positions are
	/// left as they are.
	/// </summary>
	public void ConectLines()
	{


		if (toConnect == null) {
			return;
		}

		int countLine = 2;
        // countLine is still 2 at this point, so every two-sided piece takes the two-sided path,
        // whatever isFourLine says.
        if (twoSite && countLine == 2)
        {
            ConectLinesTwoSide();
            return;
        }

        if (isFourLine) {
			countLine = 4;
		}

		for (int i = 1; i <= countLine; i++) {
			
			// Both pieces must hold a Line i. Otherwise Find returns null and reading gameObject
			// throws.
			GameObject line = transform.Find ("Line " + i).gameObject;
			GameObject otherLine = toConnect.transform.Find ("Line " + i).gameObject;

			// The count includes the lane's own transform. With two points it is 3, so pointCount
			// - 1 names the last point, "Traffic Point 2". This holds only while points sit
			// directly under the lane with nothing nested below them.
			float pointCount = line.GetComponentsInChildren<Transform>().Length;
			float otherPointCount = otherLine.GetComponentsInChildren<Transform>().Length;

			GameObject lastObject;
			GameObject targetPoint;

			if (i <= countLine / 2) {
				lastObject = otherLine.transform.Find ("Traffic Point " + (otherPointCount - 1)).gameObject;
				targetPoint = line.transform.Find ("Traffic Point 1").gameObject;

				lastObject.GetComponent<City2017TrafficPoint> ().nextPoint = new Transform[1];
				lastObject.GetComponent<City2017TrafficPoint> ().nextPoint [0] = targetPoint.transform;
				
			} else {

				
				lastObject = line.transform.Find ("Traffic Point " + (pointCount - 1)).gameObject;
				targetPoint = otherLine.transform.Find ("Traffic Point 1").gameObject;

				lastObject.GetComponent<City2017TrafficPoint> ().nextPoint = new Transform[1];
				lastObject.GetComponent<City2017TrafficPoint> ().nextPoint [0] = targetPoint.transform;
			}



		}
	}

    public void CreateLinesTwoSide()
    {
        GameObject line;
        if (!isFourLine)
        {
            line = GameObject.CreatePrimitive(PrimitiveType.Cube);
            DestroyImmediate(line.GetComponent<BoxCollider>());
            DestroyImmediate(line.GetComponent<MeshRenderer>());
            DestroyImmediate(line.GetComponent<MeshFilter>());
            line.name = "Line 3";
            line.transform.localPosition = GetLastPoint(toConnect.transform.Find("Line 2").transform).position;
            line.transform.parent = transform;
            line.transform.localEulerAngles = new Vector3(0, 0, 0);

            GameObject point1 = GameObject.CreatePrimitive(PrimitiveType.Sphere);

            DestroyImmediate(point1.GetComponent<SphereCollider>());
            point1.AddComponent<City2017TrafficPoint>();

            point1.GetComponent<City2017TrafficPoint>().idp = 1;

            point1.transform.parent = line.transform;
            point1.name = "Traffic Point 1";
            point1.transform.localPosition = Vector3.zero;

            GameObject point2 = GameObject.CreatePrimitive(PrimitiveType.Sphere);

            DestroyImmediate(point2.GetComponent<SphereCollider>());
            point2.AddComponent<City2017TrafficPoint>();

            point2.GetComponent<City2017TrafficPoint>().idp = 2;

            point2.name = "Traffic Point 2";
            point2.transform.localPosition = Vector3.zero;

            point1.GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
            point1.GetComponent<City2017TrafficPoint>().nextPoint[0] = point2.transform;

            GameObject targetPoint = GetFirstPoint(prevConnect.transform.Find("Line 2").transform).gameObject;
            point2.transform.position = targetPoint.transform.position;
            point2.transform.parent = line.transform;

        }
        else
        {
            line = GameObject.CreatePrimitive(PrimitiveType.Cube);
            DestroyImmediate(line.GetComponent<BoxCollider>());
            DestroyImmediate(line.GetComponent<MeshRenderer>());
            DestroyImmediate(line.GetComponent<MeshFilter>());
            line.name = "Line 3";
            line.transform.localPosition = GetFirstPoint(prevConnect.transform.Find("Line 1").transform).position;
            line.transform.parent = transform;
            line.transform.localEulerAngles = new Vector3(0, 0, 0);

            GameObject point1 = GameObject.CreatePrimitive(PrimitiveType.Sphere);

            DestroyImmediate(point1.GetComponent<SphereCollider>());
            point1.AddComponent<City2017TrafficPoint>();

            point1.GetComponent<City2017TrafficPoint>().idp = 1;

            point1.name = "Traffic Point 1";


            GameObject targetPoint = GetLastPoint(toConnect.transform.Find("Line 1").transform).gameObject;
            point1.transform.position = targetPoint.transform.position;
            point1.transform.parent = line.transform;

            GameObject point2 = GameObject.CreatePrimitive(PrimitiveType.Sphere);

            DestroyImmediate(point2.GetComponent<SphereCollider>());
            point2.AddComponent<City2017TrafficPoint>();

            point2.GetComponent<City2017TrafficPoint>().idp = 2;

            point2.name = "Traffic Point 2";

            point1.GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
            point1.GetComponent<City2017TrafficPoint>().nextPoint[0] = point2.transform;

            point2.transform.parent = line.transform;
            point2.transform.localPosition = Vector3.zero;



            line = GameObject.CreatePrimitive(PrimitiveType.Cube);
            DestroyImmediate(line.GetComponent<BoxCollider>());
            DestroyImmediate(line.GetComponent<MeshRenderer>());
            DestroyImmediate(line.GetComponent<MeshFilter>());
            line.name = "Line 4";
            line.transform.localPosition = GetFirstPoint(prevConnect.transform.Find("Line 2").transform).position;
            line.transform.parent = transform;
            line.transform.localEulerAngles = new Vector3(0, 0, 0);

            point1 = GameObject.CreatePrimitive(PrimitiveType.Sphere);

            DestroyImmediate(point1.GetComponent<SphereCollider>());
            point1.AddComponent<City2017TrafficPoint>();

            point1.GetComponent<City2017TrafficPoint>().idp = 1;

            point1.name = "Traffic Point 1";


            targetPoint = GetLastPoint(toConnect.transform.Find("Line 2").transform).gameObject;
            point1.transform.position = targetPoint.transform.position;
            point1.transform.parent = line.transform;

            point2 = GameObject.CreatePrimitive(PrimitiveType.Sphere);

            DestroyImmediate(point2.GetComponent<SphereCollider>());
            point2.AddComponent<City2017TrafficPoint>();

            point2.GetComponent<City2017TrafficPoint>().idp = 2;

            point2.name = "Traffic Point 2";

            point1.GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
            point1.GetComponent<City2017TrafficPoint>().nextPoint[0] = point2.transform;

            point2.transform.parent = line.transform;
            point2.transform.localPosition = Vector3.zero;

            line = GameObject.CreatePrimitive(PrimitiveType.Cube);
            DestroyImmediate(line.GetComponent<BoxCollider>());
            DestroyImmediate(line.GetComponent<MeshRenderer>());
            DestroyImmediate(line.GetComponent<MeshFilter>());
            line.name = "Line 5";
            line.transform.localPosition = GetLastPoint(prevConnect.transform.Find("Line 3").transform).position;
            line.transform.parent = transform;
            line.transform.localEulerAngles = new Vector3(0, 0, 0);

            point1 = GameObject.CreatePrimitive(PrimitiveType.Sphere);

            DestroyImmediate(point1.GetComponent<SphereCollider>());
            point1.AddComponent<City2017TrafficPoint>();

            point1.GetComponent<City2017TrafficPoint>().idp = 1;

            point1.name = "Traffic Point 1";


            targetPoint = GetLastPoint(prevConnect.transform.Find("Line 3").transform).gameObject;
            point1.transform.parent = line.transform;
            point1.transform.localPosition = Vector3.zero;

            point2 = GameObject.CreatePrimitive(PrimitiveType.Sphere);

            DestroyImmediate(point2.GetComponent<SphereCollider>());
            point2.AddComponent<City2017TrafficPoint>();

            point2.GetComponent<City2017TrafficPoint>().idp = 2;

            point2.name = "Traffic Point 2";

            point1.GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
            point1.GetComponent<City2017TrafficPoint>().nextPoint[0] = point2.transform;

            targetPoint = GetFirstPoint(toConnect.transform.Find("Line 3").transform).gameObject;
            point2.transform.position = targetPoint.transform.position;
            point2.transform.parent = line.transform;

        }


    }

    /// <summary>
    /// Joins the lanes of a two-sided piece to its neighbours. In each pair, one endpoint is moved
    /// onto the other, and whichever leads gets its nextPoint set. Every move shifts the
    /// neighbour's point onto this piece's point, so this piece's own geometry stays fixed.
    /// fromLine and toLine each hold a single point, and which of them leads changes from pair to
    /// pair.
    /// </summary>
    private void ConectLinesTwoSide()
    {
        GameObject fromLine;
        GameObject toLine;

        if (!isFourLine)
        {
            fromLine = GetLastPoint(prevConnect.transform.Find("Line 1").transform).gameObject;
            toLine = GetFirstPoint(transform.Find("Line 1").transform).gameObject;



            fromLine.transform.position = toLine.transform.position;

            fromLine.GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
            fromLine.GetComponent<City2017TrafficPoint>().nextPoint[0] = toLine.transform;


            fromLine = GetLastPoint(transform.Find("Line 2").transform).gameObject;
            toLine = GetFirstPoint(toConnect.transform.Find("Line 1").transform).gameObject;

            toLine.transform.position = fromLine.transform.position;

            fromLine.GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
            fromLine.GetComponent<City2017TrafficPoint>().nextPoint[0] = toLine.transform;

            fromLine = GetFirstPoint(transform.Find("Line 3").transform).gameObject;
            toLine = GetLastPoint(toConnect.transform.Find("Line 2").transform).gameObject;

            toLine.transform.position = fromLine.transform.position;

            toLine.GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
            toLine.GetComponent<City2017TrafficPoint>().nextPoint[0] = fromLine.transform;

            fromLine = GetLastPoint(transform.Find("Line 3").transform).gameObject;
            toLine = GetFirstPoint(prevConnect.transform.Find("Line 2").transform).gameObject;


            toLine.transform.position = fromLine.transform.position;

            fromLine.GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
            fromLine.GetComponent<City2017TrafficPoint>().nextPoint[0] = toLine.transform;


            if (centerConnect)
            {
                fromLine = GetFirstPoint(centerConnect.transform.Find("Line 2").transform).gameObject;
                toLine = GetLastPoint(transform.Find("Line 1").transform).gameObject;

                fromLine.transform.position = toLine.transform.position;

                toLine.GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
                toLine.GetComponent<City2017TrafficPoint>().nextPoint[0] = fromLine.transform;

                fromLine = GetLastPoint(centerConnect.transform.Find("Line 1").transform).gameObject;
                toLine = GetFirstPoint(transform.Find("Line 2").transform).gameObject;


                fromLine.transform.position = toLine.transform.position;

                fromLine.GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
                fromLine.GetComponent<City2017TrafficPoint>().nextPoint[0] = toLine.transform;
            }

        }
        else
        {
            fromLine = GetLastPoint(prevConnect.transform.Find("Line 4").transform).gameObject;
            toLine = GetFirstPoint(transform.Find("Line 1").transform).gameObject;

            fromLine.transform.position = toLine.transform.position;

            fromLine.GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
            fromLine.GetComponent<City2017TrafficPoint>().nextPoint[0] = toLine.transform;


            fromLine = GetFirstPoint(toConnect.transform.Find("Line 4").transform).gameObject;
            toLine = GetLastPoint(transform.Find("Line 2").transform).gameObject;

            fromLine.transform.position = toLine.transform.position;

            toLine.GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
            toLine.GetComponent<City2017TrafficPoint>().nextPoint[0] = fromLine.transform;


            fromLine = GetFirstPoint(transform.Find("Line 3").transform).gameObject;
            toLine = GetLastPoint(toConnect.transform.Find("Line 1").transform).gameObject;

            toLine.transform.position = fromLine.transform.position;

            toLine.GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
            toLine.GetComponent<City2017TrafficPoint>().nextPoint[0] = fromLine.transform;

            fromLine = GetLastPoint(transform.Find("Line 3").transform).gameObject;
            toLine = GetFirstPoint(prevConnect.transform.Find("Line 1").transform).gameObject;


            toLine.transform.position = fromLine.transform.position;

            fromLine.GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
            fromLine.GetComponent<City2017TrafficPoint>().nextPoint[0] = toLine.transform;

            fromLine = GetFirstPoint(transform.Find("Line 4").transform).gameObject;
            toLine = GetLastPoint(toConnect.transform.Find("Line 2").transform).gameObject;

            toLine.transform.position = fromLine.transform .position;

            toLine.GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
            toLine.GetComponent<City2017TrafficPoint>().nextPoint[0] = fromLine.transform;


            fromLine = GetLastPoint(transform.Find("Line 4").transform).gameObject;
            toLine = GetFirstPoint(prevConnect.transform.Find("Line 2").transform).gameObject;


            toLine.transform.position = fromLine.transform.position;

            fromLine.GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
            fromLine.GetComponent<City2017TrafficPoint>().nextPoint[0] = toLine.transform;


            fromLine = GetFirstPoint(transform.Find("Line 5").transform).gameObject;
            toLine = GetLastPoint(prevConnect.transform.Find("Line 3").transform).gameObject;

            toLine.transform.position = fromLine.transform.position;

            toLine.GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
            toLine.GetComponent<City2017TrafficPoint>().nextPoint[0] = fromLine.transform;


            fromLine = GetLastPoint(transform.Find("Line 5").transform).gameObject;
            toLine = GetFirstPoint(toConnect.transform.Find("Line 3").transform).gameObject;


            toLine.transform.position = fromLine.transform.position;

            fromLine.GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
            fromLine.GetComponent<City2017TrafficPoint>().nextPoint[0] = toLine.transform;


            if (centerConnect)
            {
                fromLine = GetFirstPoint(centerConnect.transform.Find("Line 2").transform).gameObject;
                toLine = GetLastPoint(transform.Find("Line 1").transform).gameObject;

                fromLine.transform.position = toLine.transform.position;

                toLine.GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
                toLine.GetComponent<City2017TrafficPoint>().nextPoint[0] = fromLine.transform;

                fromLine = GetLastPoint(centerConnect.transform.Find("Line 1").transform).gameObject;
                toLine = GetFirstPoint(transform.Find("Line 2").transform).gameObject;


                fromLine.transform.position = toLine.transform.position;

                fromLine.GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
                fromLine.GetComponent<City2017TrafficPoint>().nextPoint[0] = toLine.transform;
            }

        }

    }

	/// <summary>
	/// Aligns a straight piece's lane ends with the pieces it links to, after ConectLines has run.
	/// First-half lanes move their last point onto the point it links to. Second-half lanes move
	/// their first point onto the end of the previous piece's matching lane. toConnect is only
	/// tested for null.
	/// </summary>
	public void ConectStart()
	{


		if (toConnect == null) {
			return;
		}

		int countLine = 2;

		if (isFourLine) {
			countLine = 4;
		}

        GameObject prevObject = transform.Find("Line 1").Find("Traffic Point 2").gameObject.GetComponent<City2017TrafficPoint>().nextPoint[0].gameObject.transform.parent.parent.gameObject;

        for (int i = 1; i <= countLine; i++) {

			GameObject fromObject;
			GameObject toObject;

			if (i <= countLine / 2) {
				Transform line = transform.Find ("Line " + i);
				fromObject = GetLastPoint(line).gameObject;
				toObject = fromObject.GetComponent<City2017TrafficPoint>().nextPoint [0].gameObject;
				fromObject.transform.position = toObject.transform.position;
			} else {
				fromObject = transform.Find ("Line " + i).Find("Traffic Point 1").gameObject;
				Transform line = prevObject.transform.Find ("Line " + i);
				toObject = GetLastPoint(line).gameObject;
				fromObject.transform.position = toObject.transform.position;

			}
		}
	}

	/// <summary>
	/// Does the same alignment as ConectStart for curved lanes. It takes first and last points by
	/// order instead of by name, so it works with any number of points per lane.
	/// </summary>
	public void ConectStartCourve()
    {
        if (toConnect == null)
        {
            return;
        }

        int countLine = 2;

        if (isFourLine)
        {
            countLine = 4;
        }

        GameObject prevObject = GetLastPoint(transform.Find("Line 1")).gameObject.GetComponent<City2017TrafficPoint>().nextPoint[0].gameObject.transform.parent.parent.gameObject;

        for (int i = 1; i <= countLine; i++)
        {

            GameObject fromObject;
            GameObject toObject;

            if (i <= countLine / 2)
            {
                var line = transform.Find("Line " + i);
                fromObject = GetLastPoint(line).gameObject;
                fromObject.transform.position = fromObject.GetComponent<City2017TrafficPoint>().nextPoint[0].position;
            }
            else
            {
                Transform line = transform.Find("Line " + i);
                fromObject = GetFirstPoint(line).gameObject;
                line = prevObject.transform.Find("Line " + i);
                toObject = GetLastPoint(line).gameObject;
                fromObject.transform.position = toObject.transform.position;

            }
        }
    }

    /// <summary>
    /// Aligns this piece's far ends with toConnect. First-half lanes move their first point onto
    /// the end of toConnect's matching lane. Second-half lanes move their last point onto the start
    /// of toConnect's matching lane.
    /// </summary>
    public void ConectTargetCourve()
    {
        if (toConnect == null)
        {
            return;
        }

        int countLine = 2;

        if (isFourLine)
        {
            countLine = 4;
        }

        GameObject fromObject;
        GameObject toObject;


        GameObject prevObject = toConnect;

        for (int i = 1; i <= countLine; i++)
        {
            if (i <= countLine / 2)
            {
                Transform line = transform.Find("Line " + i);
                fromObject = GetFirstPoint(line).gameObject;
                line = prevObject.transform.Find("Line " + i);
                toObject = GetLastPoint(line).gameObject;
                fromObject.transform.position = toObject.transform.position;
            }
            else
            {
                Transform line = transform.Find("Line " + i);
                fromObject = GetLastPoint(line).gameObject;
                line = prevObject.transform.Find("Line " + i);
                toObject = GetFirstPoint(line).gameObject;
                fromObject.transform.position = toObject.transform.position;
            }
        }

        if (transform.Find("Sphere") == null)
        {
            length = Vector3.Distance(transform.Find("Line 1").Find("Traffic Point 1").position, transform.Find("Line 1").Find("Traffic Point 2").position);
        }
    }


    public void CheckConnect()
    {
        isAutoFalse = false;

        if (toConnect == null)
        {
            return;
        }

        int countLine = 2;

        if (isFourLine)
        {
            countLine = 4;
        }

        GameObject prevObject = GetLastPoint(transform.Find("Line 1")).gameObject.GetComponent<City2017TrafficPoint>().nextPoint[0].gameObject.transform.parent.parent.gameObject;
        GameObject nextObject = toConnect;

		for (int i = 1; i <= countLine; i++)
        {

            GameObject fromObject;
            GameObject toObject;

            // First-half lanes are checked against whatever their last point links to. Second-half
            // lanes are checked against the end of the previous piece's matching lane.
            if (i <= countLine / 2)
            {
                Transform line = transform.Find("Line " + i);
                fromObject = GetLastPoint(line).gameObject;
                toObject = fromObject.GetComponent<City2017TrafficPoint>().nextPoint[0].gameObject;
                // Unity's != on Vector3 already allows a tiny tolerance, so the distance test
                // decides: a gap of 0.001 counts as a mismatch and 0.0005 does not.
                if (fromObject.transform.position != toObject.transform.position && Vector3.Distance(fromObject.transform.position,
                    toObject.transform.position) > .0009f)
                {
                    isAutoFalse = true;
                }

            }
            else
            {

                Transform line = transform.Find("Line " + i);
                fromObject = GetFirstPoint(line).gameObject;
                line = prevObject.transform.Find("Line " + i);
                toObject = GetLastPoint(line).gameObject;
                if (fromObject.transform.position != toObject.transform.position && Vector3.Distance(fromObject.transform.position,
                    toObject.transform.position) > .0009f)
                {
                    isAutoFalse = true;
                }

            }
        }

        // The second pass mirrors the first against toConnect: own first points are checked
        // against its lane ends, and own last points against its lane starts.
        for (int i = 1; i <= countLine; i++)
        {

            GameObject fromObject;
            GameObject toObject;

            if (i <= countLine / 2)
            {
                Transform line = transform.Find("Line " + i);
                fromObject = GetFirstPoint(line).gameObject;
                line = nextObject.transform.Find("Line " + i);
                toObject = GetLastPoint(line).gameObject;
                if (fromObject.transform.position != toObject.transform.position && Vector3.Distance(fromObject.transform.position,
                    toObject.transform.position) > .0009f)
                {
                    isAutoFalse = true;
                }

            }
            else
            {
                Transform line = transform.Find("Line " + i);
                fromObject = GetLastPoint(line).gameObject;
                line = nextObject.transform.Find("Line " + i);
                toObject = GetFirstPoint(line).gameObject;
                if (fromObject.transform.position != toObject.transform.position && Vector3.Distance(fromObject.transform.position,
                    toObject.transform.position) > .0009f)
                {
                    isAutoFalse = true;
                }

            }
        }

        if (!isAutoFalse)
        {
            isChecked = true;
        }



    }

    public void CheckConnectPosition()
    {
        isAutoFalse = false;

        bool isNext = true;

        int lineCounter = 0;

        while (isNext)
        {
            lineCounter++;
            Transform line = transform.Find("Line " + lineCounter);
            if (line == null)
            {
                isNext = false;
                break;
            }

            Transform point = GetLastPoint(line);


            if (!CheckPoinConnect(point))
            {
                isAutoFalse = true;
                break;
            }

            Debug.Log("Line " + lineCounter + " Test");

        }



        if (!isAutoFalse)
        {
            isChecked = true;
        }
    }

    /// <summary>
    /// Returns true only when the point exists, its first link is set, and the linked point lies
    /// within 0.0009 units. When the distance test fails it logs both positions. Only the first
    /// link is tested.
    /// </summary>
    public bool CheckPoinConnect(Transform point)
    {
        if (point == null)
        {
            return false;
        }

        City2017TrafficPoint trafficPoint = point.GetComponent<City2017TrafficPoint>();

        if (trafficPoint.nextPoint.Length == 0)
        {
            return false;
        }

        Transform nextPoint = trafficPoint.nextPoint[0];

        if (nextPoint == null)
        {
            return false;
        }

        if (Vector3.Distance(trafficPoint.transform.position, nextPoint.position) > .0009f)
        {
            Debug.Log(trafficPoint.transform.position + " " + nextPoint.position);
            return false;
        }
        return true;

    }

    public void ConectTarget()
    {
        if (toConnect == null)
        {
            return;
        }

        int countLine = 2;

        if (isFourLine)
        {
            countLine = 4;
        }

        GameObject fromObject;
        GameObject toObject;

        GameObject prevObject = transform.Find("Line 4").Find("Traffic Point 2").gameObject.GetComponent<City2017TrafficPoint>().nextPoint[0].parent.
                                parent.gameObject;

        Debug.Log("prevObject " + prevObject.name);

        for (int i = 1; i <= countLine; i++)
        {
            if (i <= countLine / 2)
            {
                fromObject = transform.Find("Line " + i).Find("Traffic Point 1").gameObject;
                Transform line = prevObject.transform.Find("Line " + i);
                toObject = GetLastPoint(line).gameObject;
                fromObject.transform.position = toObject.transform.position;

            }
            else
            {

                fromObject = GetLastPoint(transform.Find("Line " + i)).gameObject;
                Transform line = prevObject.transform.Find("Line " + i);
                toObject = line.Find("Traffic Point 1").gameObject;
                fromObject.transform.position = toObject.transform.position;

            }
        }
    }

	public void CreateDetectors()
	{
		int countLine = 2;

		if (isFourLine) {
			countLine = 4;
		}

		Transform line = transform.Find ("Line 3");
		if (!isFourLine) {
			line = transform.Find ("Line 2");
		}

		Transform pointStart = line.Find ("Traffic Point 1");
		Transform pointEnd = line.Find ("Traffic Point 2");

		// Both vectors take pointStart's x, so this measures only the height difference between
		// the two ends.
		float distPoints = Vector2.Distance(new Vector2(pointStart.position.x, pointStart.position.y), new Vector2(pointStart.position.x, pointEnd.position.y));

		if(distPoints > 4)
		{
			return;
		}

		if(transform.Find("Sphere"))
		{
			return;
		}
			
		float dist = Vector3.Distance (pointStart.transform.localPosition, pointEnd.transform.localPosition);
		// dist is measured between local positions inside the lane, so it is the lane's length. A
		// lane under 50 gets no detectors.
		if (dist < 50) {
			return;
		}

		// The detectors are centred along the road. For example, dist 130 gives count 3 and offset
		// (130 - 120) / 2 = 5, so the detectors sit at 5, 45 and 85.
		int count = Mathf.FloorToInt(dist / 40);

		float offset = (dist - (count * 40))/2;

		for (int i = 0; i < count; i++) {
			GameObject detector = GameObject.CreatePrimitive (PrimitiveType.Sphere);
			detector.name = "Detector Start";
			// pointStart's grandparent is this piece, so the detectors sit beside the lanes rather
			// than inside one.
			detector.transform.parent = pointStart.transform.parent.parent;

			if(countLine == 2)
			{
				// The lane's local x runs along this piece's z, so the point's x plus the offset
				// gives the detector's z. Four-lane pieces also shift it to x = -15.
				detector.transform.localPosition = new Vector3 (0, 0, pointStart.localPosition.x + offset + (i * 40));
			}
			else
			{
				detector.transform.localPosition = new Vector3 (-15, 0, pointStart.localPosition.x + offset + (i * 40));
			}


			// Scale 3 on the primitive's unit sphere collider, set as a trigger, gives a detection
			// radius of 1.5.
			detector.transform.localScale = new Vector3 (3, 3, 3);
			detector.transform.localRotation = Quaternion.identity;

			detector.GetComponent<SphereCollider> ().isTrigger = true;

			City2017TrafficDetector trigger = detector.AddComponent<City2017TrafficDetector> ();

			trigger.line = transform;

            // Four-lane detectors count distance from the lane start, two-lane ones from the far
            // end. With dist 130 they read 5, 45 and 85, or 125, 85 and 45.
            if (isFourLine)
            {
                trigger.distance = offset + (i * 40);
            }
            else
            {
                trigger.distance = dist - (offset + (i * 40));
            }

            detector.layer = 15;

        }
	}

	/// <summary>
	/// Returns the last City2017TrafficPoint found under the lane in hierarchy order, which is
	/// creation order for the builders here. Inactive points are skipped, and a lane with none
	/// throws.
	/// </summary>
	private Transform GetLastPoint(Transform lane)
	{
		var points = lane.GetComponentsInChildren<City2017TrafficPoint> ();

		return points [points.Length - 1].transform;
	}

	/// <summary>
	/// Returns the first point in hierarchy order, normally Traffic Point 1. Like GetLastPoint, it
	/// throws on a lane with no active point.
	/// </summary>
	private Transform GetFirstPoint(Transform lane)
	{
		var points = lane.GetComponentsInChildren<City2017TrafficPoint>();

		return points [0].transform;
	}

	public void RemoveAll()
	{


		int countLine = 2;

		if (isFourLine) {
			countLine = 4;
		}

		for (int i = 1; i <= countLine; i++) {
			if (transform.Find ("Line " + i)) {
				DestroyImmediate (transform.Find ("Line " + i).gameObject);
			}
		}
	}

    /// <summary>
    /// Strips the mesh filter and renderer from each lane and from every object under it, so the
    /// lanes no longer show.
    /// </summary>
    public void RemoveAllRenderer()
    {


        int countLine = 2;

        if (isFourLine)
        {
            countLine = 4;
        }

        for (int i = 1; i <= countLine; i++)
        {
            if (transform.Find("Line " + i))
            {
                GameObject line = transform.Find("Line " + i).gameObject;
                Transform[] all = line.GetComponentsInChildren<Transform>();

                foreach (Transform t in all)
                {
                    DestroyImmediate(t.gameObject.GetComponent<Renderer>());
                    DestroyImmediate(t.gameObject.GetComponent<MeshFilter>());
                }
            }
        }
    }

    /// <summary>
    /// Puts the sphere mesh and a renderer on each lane and on every object under it, the lane
    /// container included. It pairs with RemoveAllRenderer, which strips the same two components
    /// from the same objects.
    /// </summary>
    public void AddRenderer()
    {
        int countLine = 2;

        if (isFourLine)
        {
            countLine = 4;
        }

        for (int i = 1; i <= countLine; i++)
        {
            if (transform.Find("Line " + i))
            {
                GameObject line = transform.Find("Line " + i).gameObject;
                Transform[] all = line.GetComponentsInChildren<Transform>();

                foreach (Transform t in all)
                {
                    t.gameObject.AddComponent<MeshFilter>().mesh = sphere;
                    t.gameObject.AddComponent<MeshRenderer>();
                }
            }
        }
    }

    public void CreateBigCross()
    {
        CreateBigCrossCourve();
        CreateBigCrossLines();
        //connect to known

        GetLastPoint(leftCrossLine.transform.Find("Line 4")).GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
        GetLastPoint(leftCrossLine.transform.Find("Line 4")).GetComponent<City2017TrafficPoint>().nextPoint[0] = GetFirstPoint(transform.Find("Line 1"));
        GetLastPoint(leftCrossLine.transform.Find("Line 4")).transform.position = GetFirstPoint(transform.Find("Line 1")).transform.position;


        GetLastPoint(transform.Find("Line 1")).GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
        GetLastPoint(transform.Find("Line 1")).GetComponent<City2017TrafficPoint>().nextPoint[0] = GetFirstPoint(centerCrossLine.transform.Find("Line 4"));
        GetFirstPoint(centerCrossLine.transform.Find("Line 4")).transform.position = GetLastPoint(transform.Find("Line 1")).transform.position;


        GetLastPoint(leftCrossLine.transform.Find("Line 3")).GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
        GetLastPoint(leftCrossLine.transform.Find("Line 3")).GetComponent<City2017TrafficPoint>().nextPoint[0] = GetFirstPoint(transform.Find("Line 2"));
        GetLastPoint(leftCrossLine.transform.Find("Line 3")).transform.position = GetFirstPoint(transform.Find("Line 2")).transform.position;


        GetLastPoint(transform.Find("Line 2")).GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
        GetLastPoint(transform.Find("Line 2")).GetComponent<City2017TrafficPoint>().nextPoint[0] = GetFirstPoint(centerCrossLine.transform.Find("Line 3"));
        GetFirstPoint(centerCrossLine.transform.Find("Line 3")).transform.position = GetLastPoint(transform.Find("Line 2")).transform.position;


        GetLastPoint(centerCrossLine.transform.Find("Line 2")).GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
        GetLastPoint(centerCrossLine.transform.Find("Line 2")).GetComponent<City2017TrafficPoint>().nextPoint[0] = GetFirstPoint(transform.Find("Line 3"));
        GetLastPoint(centerCrossLine.transform.Find("Line 2")).transform.position = GetFirstPoint(transform.Find("Line 3")).transform.position;




        GetLastPoint(transform.Find("Line 3")).GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
        GetLastPoint(transform.Find("Line 3")).GetComponent<City2017TrafficPoint>().nextPoint[0] = GetFirstPoint(rightCrossLine.transform.Find("Line 3"));
        GetFirstPoint(rightCrossLine.transform.Find("Line 3")).transform.position = GetLastPoint(transform.Find("Line 3")).transform.position;


        GetLastPoint(centerCrossLine.transform.Find("Line 1")).GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
        GetLastPoint(centerCrossLine.transform.Find("Line 1")).GetComponent<City2017TrafficPoint>().nextPoint[0] = GetFirstPoint(transform.Find("Line 4"));
        GetLastPoint(centerCrossLine.transform.Find("Line 1")).transform.position = GetFirstPoint(transform.Find("Line 4")).transform.position;


        GetLastPoint(transform.Find("Line 4")).GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
        GetLastPoint(transform.Find("Line 4")).GetComponent<City2017TrafficPoint>().nextPoint[0] = GetFirstPoint(rightCrossLine.transform.Find("Line 4"));
        GetFirstPoint(rightCrossLine.transform.Find("Line 4")).transform.position = GetLastPoint(transform.Find("Line 4")).transform.position;







    }

    public void CreateBigCrossLines()
    {
        GameObject line;
        {
            line = GameObject.CreatePrimitive(PrimitiveType.Cube);
            DestroyImmediate(line.GetComponent<BoxCollider>());
            DestroyImmediate(line.GetComponent<MeshRenderer>());
            DestroyImmediate(line.GetComponent<MeshFilter>());
            line.name = "Line 5";
            // Set while unparented, this is a world position. Parenting next keeps it, so Traffic
            // Point 1 at local zero sits on the right lane's end.
            line.transform.localPosition = GetLastPoint(rightCrossLine.transform.Find("Line 1").transform).position;
            line.transform.parent = transform;
            line.transform.localEulerAngles = new Vector3(0, 0, 0);

            GameObject point1 = GameObject.CreatePrimitive(PrimitiveType.Sphere);

            DestroyImmediate(point1.GetComponent<SphereCollider>());
            point1.AddComponent<City2017TrafficPoint>();

            point1.GetComponent<City2017TrafficPoint>().idp = 1;

            point1.transform.parent = line.transform;
            point1.name = "Traffic Point 1";
            point1.transform.localPosition = Vector3.zero;

            GetLastPoint(rightCrossLine.transform.Find("Line 1").transform).GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
            GetLastPoint(rightCrossLine.transform.Find("Line 1").transform).GetComponent<City2017TrafficPoint>().nextPoint[0] = point1.transform;

            GameObject point2 = GameObject.CreatePrimitive(PrimitiveType.Sphere);

            DestroyImmediate(point2.GetComponent<SphereCollider>());
            point2.AddComponent<City2017TrafficPoint>();

            point2.GetComponent<City2017TrafficPoint>().idp = 2;

            point2.name = "Traffic Point 2";
            point2.transform.localPosition = Vector3.zero;

            point1.GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
            point1.GetComponent<City2017TrafficPoint>().nextPoint[0] = point2.transform;

            GameObject targetPoint = GetFirstPoint(leftCrossLine.transform.Find("Line 1").transform).gameObject;
            point2.transform.position = targetPoint.transform.position;
            point2.transform.parent = line.transform;

            point2.GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
            point2.GetComponent<City2017TrafficPoint>().nextPoint[0] = targetPoint.transform;

        }

        {

            line = GameObject.CreatePrimitive(PrimitiveType.Cube);
            DestroyImmediate(line.GetComponent<BoxCollider>());
            DestroyImmediate(line.GetComponent<MeshRenderer>());
            DestroyImmediate(line.GetComponent<MeshFilter>());
            line.name = "Line 6";
            line.transform.localPosition = GetLastPoint(rightCrossLine.transform.Find("Line 2").transform).position;
            line.transform.parent = transform;
            line.transform.localEulerAngles = new Vector3(0, 0, 0);

            GameObject point1 = GameObject.CreatePrimitive(PrimitiveType.Sphere);

            DestroyImmediate(point1.GetComponent<SphereCollider>());
            point1.AddComponent<City2017TrafficPoint>();

            point1.GetComponent<City2017TrafficPoint>().idp = 1;

            point1.transform.parent = line.transform;
            point1.name = "Traffic Point 1";
            point1.transform.localPosition = Vector3.zero;

            GetLastPoint(rightCrossLine.transform.Find("Line 2").transform).GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
            GetLastPoint(rightCrossLine.transform.Find("Line 2").transform).GetComponent<City2017TrafficPoint>().nextPoint[0] = point1.transform;

            GameObject point2 = GameObject.CreatePrimitive(PrimitiveType.Sphere);

            DestroyImmediate(point2.GetComponent<SphereCollider>());
            point2.AddComponent<City2017TrafficPoint>();

            point2.GetComponent<City2017TrafficPoint>().idp = 2;

            point2.name = "Traffic Point 2";
            point2.transform.localPosition = Vector3.zero;

            point1.GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
            point1.GetComponent<City2017TrafficPoint>().nextPoint[0] = point2.transform;

            GameObject targetPoint = GetFirstPoint(leftCrossLine.transform.Find("Line 2").transform).gameObject;
            point2.transform.position = targetPoint.transform.position;
            point2.transform.parent = line.transform;

            point2.GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
            point2.GetComponent<City2017TrafficPoint>().nextPoint[0] = targetPoint.transform;

        }


    }

    public void CreateBigCrossCourve()
    {
        float radius = Vector3.Distance(Vector3.zero, helper.transform.localPosition);
        float angleStep = resolution;
        float tempRadius = radius;
        int countLine = 4;

        bool isLeft = false;

        if (helper.transform.localPosition.x < 0)
        {
            isLeft = true;
        }

        for (int i = 0; i < countLine; i++)
        {

            GameObject line = GameObject.CreatePrimitive(PrimitiveType.Cube);
            DestroyImmediate(line.GetComponent<BoxCollider>());
            DestroyImmediate(line.GetComponent<MeshRenderer>());
            DestroyImmediate(line.GetComponent<MeshFilter>());
            line.name = "Line " + (i + 1);
            line.transform.parent = transform;

            line.transform.localPosition = new Vector3(-3.75f + (countLine - 1) * (-7.5f) + 7.5f * i, 0, 0);

            line.transform.localEulerAngles = new Vector3(0, -90, 0);

            GameObject prevPoint = null;
            int idp = 1;
            for (float angle = 0; angle <= (Mathf.PI / 2) + angleStep; angle += angleStep)
            {
                float clampedAngle = angle;
                if (clampedAngle >= (Mathf.PI / 2))
                {
                    clampedAngle = Mathf.PI / 2;
                }

                float laneOffset = -3.25f + 7.5f * (countLine - i);

                laneOffset = 3.75f - 7.5f * (countLine - i);

                float x = 0f;
                float z = 0f;

                x = (tempRadius + laneOffset) * Mathf.Cos((Mathf.PI / 2) - clampedAngle);
                z = (tempRadius + laneOffset) * Mathf.Sin((Mathf.PI / 2) - clampedAngle);

                if (i >= countLine / 2)
                {

                    if (i == 2)
                    {
                        laneOffset = 15f;
                    }
                    if (i == 3)
                    {
                        laneOffset = 7.5f;
                    }

                    x = 37.5f + laneOffset * Mathf.Cos((Mathf.PI) - clampedAngle);
                    z = (laneOffset) * Mathf.Sin((Mathf.PI) - clampedAngle);
                }

                Vector3 pos = new Vector3(x, 0, z);

                GameObject point = GameObject.CreatePrimitive(PrimitiveType.Sphere);

                DestroyImmediate(point.GetComponent<SphereCollider>());
                point.AddComponent<City2017TrafficPoint>();

                point.GetComponent<City2017TrafficPoint>().idp = idp + 1;

                point.transform.parent = helper.transform;
                point.transform.localPosition = pos;
                point.name = "Traffic Point " + idp;

                point.transform.parent = line.transform;

                idp++;

                if (prevPoint)
                {
                    prevPoint.GetComponent<City2017TrafficPoint>().nextPoint = new Transform[1];
                    prevPoint.GetComponent<City2017TrafficPoint>().nextPoint[0] = point.transform;
                }

                prevPoint = point;
            }
        }
    }

    public Vector3 GetStartPosition(bool isFourLine, bool isLeft)
    {
        GameObject first = GetFirstPoint(transform.Find("Line 1")).gameObject;

        // The temporary object is put exactly on the point, then reparented to this piece with its
        // world position kept, so its local z is the point's position along the road.
        GameObject clone = new GameObject();
        clone.transform.parent = first.transform;
        clone.transform.localPosition = Vector3.zero;
        clone.transform.parent = first.transform.parent.parent;

        if (isFourLine)
        {
            if (isLeft)
            {
                clone.transform.localPosition = new Vector3(City2017TrafficSettings.NPC_LEFT_POSITION_4.x, City2017TrafficSettings.NPC_LEFT_POSITION_4.y, clone.transform.localPosition.z);
            }
            else
            {
                clone.transform.localPosition = new Vector3(City2017TrafficSettings.NPC_RIGHT_POSITION_4.x, City2017TrafficSettings.NPC_RIGHT_POSITION_4.y, clone.transform.localPosition.z);
            }
        }
        else
        {
            if (isLeft)
            {
                clone.transform.localPosition = new Vector3(City2017TrafficSettings.NPC_LEFT_POSITION_2.x, City2017TrafficSettings.NPC_LEFT_POSITION_2.y, clone.transform.localPosition.z);
            }
            else
            {
                clone.transform.localPosition = new Vector3(City2017TrafficSettings.NPC_RIGHT_POSITION_2.x, City2017TrafficSettings.NPC_RIGHT_POSITION_2.y, clone.transform.localPosition.z);
            }
        }

        Vector3 pos = new Vector3(clone.transform.position.x, clone.transform.position.y, clone.transform.position.z);

        Destroy(clone);

        return pos;
    }

    public Vector3 GetTargetPosition(bool isFourLine, bool isLeft)
    {
        GameObject last = GetLastPoint(transform.Find("Line 1")).gameObject;

        GameObject clone = new GameObject();
        clone.transform.parent = last.transform;
        clone.transform.localPosition = Vector3.zero;
        clone.transform.parent = last.transform.parent.parent;

        if (isFourLine)
        {
            if (isLeft)
            {
                clone.transform.localPosition = new Vector3(City2017TrafficSettings.NPC_LEFT_POSITION_4.x, City2017TrafficSettings.NPC_LEFT_POSITION_4.y, clone.transform.localPosition.z);
            }
            else
            {
                clone.transform.localPosition = new Vector3(City2017TrafficSettings.NPC_RIGHT_POSITION_4.x, City2017TrafficSettings.NPC_RIGHT_POSITION_4.y, clone.transform.localPosition.z);
            }
        }
        else
        {
            if (isLeft)
            {
                clone.transform.localPosition = new Vector3(City2017TrafficSettings.NPC_LEFT_POSITION_2.x, City2017TrafficSettings.NPC_LEFT_POSITION_2.y, clone.transform.localPosition.z);
            }
            else
            {
                clone.transform.localPosition = new Vector3(City2017TrafficSettings.NPC_RIGHT_POSITION_2.x, City2017TrafficSettings.NPC_RIGHT_POSITION_2.y, clone.transform.localPosition.z);
            }
        }

        Vector3 pos = new Vector3(clone.transform.position.x, clone.transform.position.y, clone.transform.position.z);

        Destroy(clone);

        return pos;
    }

    /// <summary>
    /// Same conversion for a detector. It keeps the detector's position along this piece's z and
    /// replaces x and y with the lane offsets.
    /// </summary>
    public Vector3 GetRoadPosition(bool isFourLine, bool isLeft, GameObject detector)
    {
        GameObject current = new GameObject();
        current.transform.parent = detector.transform;
        current.transform.localPosition = Vector3.zero;
        current.transform.parent = transform;

        if (isFourLine)
        {
            if (isLeft)
            {
                current.transform.localPosition = new Vector3(City2017TrafficSettings.NPC_LEFT_POSITION_4.x, City2017TrafficSettings.NPC_LEFT_POSITION_4.y, current.transform.localPosition.z);
            }
            else
            {
                current.transform.localPosition = new Vector3(City2017TrafficSettings.NPC_RIGHT_POSITION_4.x, City2017TrafficSettings.NPC_RIGHT_POSITION_4.y, current.transform.localPosition.z);
            }
        }
        else
        {
            if (isLeft)
            {
                current.transform.localPosition = new Vector3(City2017TrafficSettings.NPC_LEFT_POSITION_2.x, City2017TrafficSettings.NPC_LEFT_POSITION_2.y, current.transform.localPosition.z);
            }
            else
            {
                current.transform.localPosition = new Vector3(City2017TrafficSettings.NPC_RIGHT_POSITION_2.x, City2017TrafficSettings.NPC_RIGHT_POSITION_2.y, current.transform.localPosition.z);
            }
        }

        Vector3 pos = new Vector3(current.transform.position.x, current.transform.position.y, current.transform.position.z);

        Destroy(current);

        return pos;
    }

    /// <summary>
    /// Adjusts detectors near the ends of the road. A detector less than 5 from the start has its
    /// stored distance raised to 5, without moving it, and is grown to scale 20. One within 5 of
    /// length is grown to scale 40. Both tests use the distance read before it is raised.
    /// </summary>
    public void RemoveWrongDetector()
    {
        City2017TrafficDetector[] detectors = GetComponentsInChildren<City2017TrafficDetector>();

        foreach (City2017TrafficDetector detector in detectors)
        {
            float dist = detector.distance;
            if(dist < 5)
            {
                detector.distance = 5;
                detector.gameObject.transform.localScale = new Vector3(20, 20, 20);
            }
            if(dist > length - 5)
            {
                detector.gameObject.transform.localScale = new Vector3(40, 40, 40);
            }
        }
    }
}
