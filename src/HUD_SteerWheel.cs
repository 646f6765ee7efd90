/*
 * Turns input into a wheel angle in degrees, kept in wheelAngle and read through static GetAngle
 * as a value scaled by maximumAngle and steerPower. With GameSettings.STEERING_TYPE 0 it follows
 * one touch on Android or a mouse drag elsewhere, adding the change in angle from screen-up each
 * frame. It spins the wheel back toward zero when released and rotates the RectTransform to match.
 * Other steering types use two half regions of a rect set up by StartPCButtons, and type 2 uses
 * the accelerometer's x tilt instead. INSTANCE holds the last started component so the static
 * members reach it.
 */
using UnityEngine;

public class HUD_SteerWheel : MonoBehaviour
{
	public Texture2D wheelTexture;
	public float wheelAngle;
	private bool wheelBeingHeld;
	private Rect wheelPosition;
	private Rect wheelTouchPosition;
	private Vector2 wheelCenter;
	private float wheelTempAngle;
	public static HUD_SteerWheel INSTANCE;
	private Touch androidTouch;

	private Touch touchFinger;

	/// <summary>
	/// The clamp for wheelAngle in both directions; GetAngle divides by it, so full lock gives
	/// ±steerPower.
	/// </summary>
	public float maximumAngle = 500f;

	public float wheelSize = 256f;

	public Vector2 deltaPivot = Vector2.zero;

	public float wheelFreeSpeed = 200f;

	public bool visible = true;

	/// <summary>
	/// -1 means no touch currently owns the wheel.
	/// </summary>
	private int fingerId = -1;

	private const float scale = 1f;

	private int steerType = 1;

	public float steerPower = 1.2f;

	public float axisValue = 1f;

	public float responseSpeed = 3f;

	public float returnToCentreSpeed = 3f;

    private float marginBottom;
    private Rect rect = new Rect(0f, 0f, 750f, 340f);
    public float marginRight = 10f;
    public Texture2D backTexture;
    private static float power;
    private float accelerate;
    private const float accelerateSpeed = 5f;

    private void Start()
	{
		INSTANCE = this;
		StartPCButtons();


		// The wheel scales with screen width against 960: a 1920-wide screen gives 560 px.
		wheelSize = 280f * ((float)Screen.width / 960f);
		wheelBeingHeld = false;
		wheelPosition = new Rect(10f, (float)Screen.height - wheelSize - 10f, wheelSize, wheelSize);
		// Same top-left as the wheel but 1.5 times larger, so the grab area reaches right of and
		// below the drawn wheel.
		wheelTouchPosition = new Rect(10f, (float)Screen.height - wheelSize - 10f, wheelSize * 1.5f, wheelSize * 1.5f);
		base.GetComponent<RectTransform>().localEulerAngles = new Vector3(0f, 0f, 0f);
		// The center is kept with y measured from the bottom, like touch and mouse positions; the
		// rect's top-down y is flipped, so with size 280 the center y is 280/2+10 = 150.
		wheelCenter = new Vector2(wheelPosition.x + wheelPosition.width * 0.5f, (float)Screen.height - wheelPosition.y - wheelPosition.height * 0.5f);
		wheelAngle = 0f;
	}
		
	private void OnEnable()
	{
		// Clearing the finger on enable keeps a re-enabled wheel from following a touch id from
		// before.
		fingerId = -1;
		wheelBeingHeld = false;
		wheelAngle = 0f;
		base.GetComponent<RectTransform>().localEulerAngles = new Vector3(0f, 0f, wheelAngle);
    }

    private void OnDisable()
	{
	}

	private void Update()
	{
		if (GameSettings.STEERING_TYPE == 0)
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				onAndroid();
			}
			else
			{
				onPC();
            }
			
			base.GetComponent<RectTransform>().localEulerAngles = new Vector3(0f, 0f, wheelAngle);
		}
		else
		{
			DrawButton();
		}
	}

	private void OnGUI()
	{
	}

	private void onAndroid()
	{
		// A first pass releases the tracked finger once it ends or is cancelled, before any new
		// grab is looked for.
		int touchCount = Input.touchCount;
		for (int i = 0; i < touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if ((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) && touch.fingerId == fingerId)
			{
				fingerId = -1;
			}
		}
		if (fingerId == -1)
		{
			for (int j = 0; j < touchCount; j++)
			{
				Touch newTouch = Input.GetTouch(j);
				if (newTouch.phase == TouchPhase.Began)
				{
					// Touch y is flipped to compare against the rect's top-down coordinates.
					if (wheelTouchPosition.Contains(new Vector2(newTouch.position.x, (float)Screen.height - newTouch.position.y)))
					{
						fingerId = newTouch.fingerId;
						touchFinger = newTouch;
						// Storing the grab angle makes the first movement delta zero, so grabbing
						// does not jump the wheel.
						wheelTempAngle = Vector2.Angle(Vector2.up, new Vector2(newTouch.position.x - wheelCenter.x, newTouch.position.y - wheelCenter.y));
						break;
					}
				}
			}
			// Free return steps by wheelFreeSpeed*deltaTime: at 200 and 0.02 s that is 4 degrees,
			// so an angle of 3 snaps to 0; that return also skips tracking a finger grabbed this
			// frame.
			if (!Mathf.Approximately(0f, wheelAngle))
			{
				float freeStep = wheelFreeSpeed * Time.deltaTime;
				if (Mathf.Abs(freeStep) > Mathf.Abs(wheelAngle))
				{
					wheelAngle = 0f;
					return;
				}
				if (wheelAngle > 0f)
				{
					wheelAngle -= freeStep;
				}
				else
				{
					wheelAngle += freeStep;
				}
			}
		}
		if (fingerId > -1)
		{
			// If the tracked finger is not in this frame's touches, the position stays (0,0).
			Vector2 fingerPosition = new Vector2(0f, 0f);
			for (int k = 0; k < touchCount; k++)
			{
				Touch heldTouch = Input.GetTouch(k);
				if (heldTouch.fingerId == fingerId)
				{
					fingerPosition = heldTouch.position;
				}
			}
			// Vector2.Angle is unsigned (0–180), so the side of the center decides the sign: on
			// the right, moving from 30 to 60 degrees subtracts 30, turning the wheel clockwise.
			float angle = Vector2.Angle(Vector2.up, fingerPosition - wheelCenter);
			// Within 20 px of the center the angle swings wildly, so movement there is ignored.
			if (Vector2.Distance(fingerPosition, wheelCenter) > 20f)
			{
				if (fingerPosition.x > wheelCenter.x)
				{
					wheelAngle -= angle - wheelTempAngle;
				}
				else
				{
					wheelAngle += angle - wheelTempAngle;
				}
			}
			if (wheelAngle > maximumAngle)
			{
				wheelAngle = maximumAngle;
			}
			else if (wheelAngle < 0f - maximumAngle)
			{
				wheelAngle = 0f - maximumAngle;
			}
			// Updated even inside the 20 px zone, so the next delta is measured from here.
			wheelTempAngle = angle;
		}
	}

	private void onPC()
	{
		if (wheelBeingHeld)
		{
			Vector2 mousePosition = Input.mousePosition;
			float angle = Vector2.Angle(Vector2.up, mousePosition - wheelCenter);
			if (Vector2.Distance(mousePosition, wheelCenter) > 20f)
			{
				if (mousePosition.x > wheelCenter.x)
				{
					wheelAngle -= angle - wheelTempAngle;
				}
				else
				{
					wheelAngle += angle - wheelTempAngle;
				}
			}
			if (wheelAngle > maximumAngle)
			{
				wheelAngle = maximumAngle;
			}
			else if (wheelAngle < 0f - maximumAngle)
			{
				wheelAngle = 0f - maximumAngle;
			}
			wheelTempAngle = angle;
			// Release is checked after this frame's movement is applied, so the last drag still
			// counts.
			if (Input.GetMouseButtonUp(0))
			{
				wheelBeingHeld = false;
			}
		}
		else
		{
			if (Input.GetMouseButtonDown(0))
			{
				if (wheelTouchPosition.Contains(new Vector2(Input.mousePosition.x, (float)Screen.height - Input.mousePosition.y)))
				{
					wheelBeingHeld = true;
					wheelTempAngle = Vector2.Angle(Vector2.up, new Vector2(Input.mousePosition.x - wheelCenter.x, Input.mousePosition.y - wheelCenter.y));
				}
			}
			if (!Mathf.Approximately(0f, wheelAngle))
			{
				float freeStep = wheelFreeSpeed * Time.deltaTime;
				if (Mathf.Abs(freeStep) > Mathf.Abs(wheelAngle))
				{
					wheelAngle = 0f;
					return;
				}
				if (wheelAngle > 0f)
				{
					wheelAngle -= freeStep;
				}
				else
				{
					wheelAngle += freeStep;
				}
			}
		}
	}

	public static float GetAngle()
	{
		// The Unity object test also treats a destroyed INSTANCE as missing, giving 0.
		if (!(bool)INSTANCE)
		{
			return 0f;
		}
		// Sign is flipped: wheelAngle -250 with maximumAngle 500 and steerPower 1.2 gives 0.6.
		return -(INSTANCE.wheelAngle / INSTANCE.maximumAngle) * INSTANCE.steerPower;
	}

	public static void Reset()
	{
		if ((bool)INSTANCE)
		{
			INSTANCE.wheelAngle = 0f;
		}
	}

	private void StartPCButtons()
	{
        // Scales the button rect by LevelSettings.getScaleY and anchors its bottom-left at
        // marginRight from the left; at scale 1 on a 720-high screen it becomes (10, 380, 750,
        // 340).
        rect.width *= LevelSettings.getScaleY();
        rect.height *= LevelSettings.getScaleY();
        rect.x = 0f;
        rect.y = Screen.height - rect.y * LevelSettings.getScaleY();
        Rect rect2 = rect;
        rect2.x = rect2.x;
        rect.y -= rect.height;
        rect.x += marginRight;
        rect.y -= marginBottom;

    }

    private void DrawTextures()
    {
        GUI.DrawTexture(new Rect(rect.x, rect.y, rect.width, rect.height), backTexture);
    }

    private void DrawButton()
    {
		// Reset each frame; with no half held, 360 is the return speed, 360*3.5 = 1260 degrees per
		// second.
		responseSpeed = 360f;
        bool halfTouched = false;
        int touchCount = Input.touchCount;
        for (int i = 0; i < touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            // Left half sets +160, right half -160; when both are held, the last touch in the list
            // wins.
            if (inRect(touch.position.x, (float)Screen.height - touch.position.y, new Rect(rect.x, rect.y, rect.width / 2f, rect.height)))
            {
                responseSpeed = 160f;
                halfTouched = true;
            }
            else if (inRect(touch.position.x, (float)Screen.height - touch.position.y, new Rect(rect.x + rect.width / 2f, rect.y, rect.width / 2f, rect.height)))
            {
                responseSpeed = -160f;
                halfTouched = true;
            }
        }
        if (halfTouched)
        {
            // Holding a half drives the angle toward 180 on the side of the speed's sign: +180 for
            // the left half, -180 for the right.
            wheelAngle = Mathf.MoveTowards(wheelAngle, 180f * Mathf.Sign(responseSpeed), Mathf.Abs(responseSpeed) * Time.deltaTime * 3.5f);
        }
        else
        {
            wheelAngle = Mathf.MoveTowards(wheelAngle, -0f, responseSpeed * Time.deltaTime * 3.5f);
        }

        if (GameSettings.STEERING_TYPE == 2)
        {
            // Tilt replaces the button result outright: acceleration.x of 0.5 gives -108 degrees.
            wheelAngle = (0f - Input.acceleration.x) * 180f * 1.2f;
        }
        if (wheelAngle > maximumAngle)
        {
            wheelAngle = maximumAngle;
        }
        if (wheelAngle < 0f - maximumAngle)
        {
            wheelAngle = 0f - maximumAngle;
        }
    }

    private bool inRect(float px, float py, Rect rec)
    {
        // Strict comparisons leave points on the edges outside.
        if (px < rec.x + rec.width && px > rec.x && py < rec.y + rec.height && py > rec.y)
        {
            return true;
        }
        return false;
    }
}
