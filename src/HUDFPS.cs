/*
 * Measures frame rate by adding one time-scaled instant rate per frame in Update and averaging
 * those rates in a coroutine every frequency seconds. The result is shown in a GUI window, tinted
 * by fps when updateColor is set. While the AutoPilot replay plays, FixedUpdate folds the latest
 * averaged value into a running sum, min, max, drop count and critical count, and the window shows
 * these instead of the Benchmark button. StartBenchmark resets those figures and starts the
 * autopilot.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("Utilities/HUDFPS")]
public class HUDFPS : MonoBehaviour
{
	/// <summary>
	/// Serves as the window's starting rect and its current rect, since GUI.Window's result is
	/// stored back each OnGUI; DoMyWindow splits its height into quarter rows.
	/// </summary>
	public Rect startRect = new Rect(200f, 300f, 75f, 50f);

	public bool updateColor = true;

	public bool allowDrag = true;

	public float frequency = 0.5f;

	/// <summary>
	/// Clamped to 0–10 and used as the digit count of an "f" format, so 1 gives "f1" and 59.87
	/// shows as "59.9".
	/// </summary>
	public int nbDecimal = 1;

	private float accum;
	private int frames;
	private Color color = Color.white;
	private string sFPS = string.Empty;
	private GUIStyle style;
    public AutoPilot pilot;
    private float frameBenchmark;
    /// <summary>
    /// Starts high so the first sample above 1 replaces it.
    /// </summary>
    private float frameBenchmarkMin = 1600f;
    private float frameBenchmarkMax;
    private float frameDrop;
    private float frameCritical;
    private bool drawButtons = true;
    /// <summary>
    /// FixedUpdate samples this value, so one averaging period can be counted several times or not
    /// at all, depending on fixed steps per period.
    /// </summary>
    private float currentFps=0f;

    private void Start()
    {
        StartCoroutine(FPS());
    }

    private void Update()
	{
		// The sum adds one instant rate per frame scaled by timeScale, so a paused game (no frame
		// time) reads as 0.
		accum += Time.deltaTime > 0f ? Time.timeScale / Time.deltaTime : 0f;
		++frames;
	}

	

    private IEnumerator FPS()
    {
        while (true)
        {
            // Example: three frames of 0.02, 0.02 and 0.04 s at timeScale 1 give accum
            // 50+50+25=125, so fps is 125/3 ≈ 41.67.
            float fps = frames > 0 ? accum / (float)frames : 0f;
            currentFps = fps;
            sFPS = fps.ToString("f" + Mathf.Clamp(nbDecimal, 0, 10));
            color = ((fps >= 30f) ? Color.green : ((!(fps > 10f)) ? Color.yellow : Color.red));
            // Clearing here keeps each period's average to its own frames only.
            accum = 0f;
            frames = 0;
            yield return new WaitForSeconds(frequency);
        }
    }

    private void OnGUI()
    {
        if (style == null)
        {
            // GUI.skin can only be read inside OnGUI, so the style is built on the first call.
            style = new GUIStyle(GUI.skin.label);
            style.normal.textColor = Color.white;
            style.alignment = TextAnchor.UpperLeft;
        }
        GUI.color = ((!updateColor) ? Color.white : color);
        startRect = GUI.Window(0, startRect, DoMyWindow, string.Empty);
    }

    private void DoMyWindow(int windowID)
    {
        GUI.Label(new Rect(15f, 0f, startRect.width, startRect.height * 0.25f), sFPS + " FPS", style);
        if (pilot.play)
        {
            // The benchmark's figures as they build up over the replay.
            string format = "f" + Mathf.Clamp(nbDecimal, 0, 10);
            float row = startRect.height * 0.25f;
            // The average divides the running sum by pilot.GetFrameId() rather than by a local
            // sample count.
            GUI.Label(new Rect(15f, row, startRect.width, row), "Avg " + (frameBenchmark / pilot.GetFrameId()).ToString(format), style);
            GUI.Label(new Rect(15f, row * 2f, startRect.width, row), "Min " + frameBenchmarkMin.ToString(format) + " Max " + frameBenchmarkMax.ToString(format), style);
            GUI.Label(new Rect(15f, row * 3f, startRect.width, row), "Drops " + frameDrop + " Critical " + frameCritical, style);
        }
        else
        {
            // After StartBenchmark this stays false until FixedUpdate sees the pilot no longer
            // playing, so the button stays hidden meanwhile.
            if (!drawButtons)
            {
                return;
            }
            if (GUI.Button(new Rect(15f, startRect.height * 0.25f, startRect.width - 30f, startRect.height * 0.5f), "Benchmark"))
            {
                StartBenchmark();
            }
        }
    }

    private void FixedUpdate()
    {
        if (pilot.play)
        {
            frameBenchmark += currentFps;
            if (currentFps > frameBenchmarkMax)
            {
                frameBenchmarkMax = currentFps;
            }
            // Samples at or below 1, such as the 0 reading before any frames were averaged, never
            // set the minimum.
            if (currentFps < frameBenchmarkMin && currentFps > 1)
            {
                frameBenchmarkMin = currentFps;
            }
            // A sample counts as a drop below 75% of the running average: with average 60, a
            // reading of 40 gives 0.67 and is counted.
            if ((currentFps / (frameBenchmark / pilot.GetFrameId())) < 0.75f)
            {
                frameDrop++;
            }
            if (currentFps <= 15.5f)
            {
                frameCritical++;
            }
        }
        else
        {
            drawButtons = true;
        }
    }

    private void StartBenchmark()
    {
        drawButtons = false;
        frameBenchmark = 0f;
        frameBenchmarkMax = 0f;
        frameBenchmarkMin = 1600f;
        frameDrop = -1f;
        frameCritical = 0f;
        pilot.StartAutoPlay();
    }
}
