// Replacement for iTween: Hash, ValueTo and MoveTo (world x, y, z). Each call adds an iTween component to the target
// that runs on the engine clock (scaled Time.deltaTime), after an optional delay, and reports through
// SendMessage by name (onupdate with the current value, oncomplete at the end), as its callers expect.
// The eases are the ones the callers name; a call that names none eases out (fast first, slow at the end).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad,
        linear,
        spring
    }

    enum Kind { Value, Move }

    [NonSerialized] Hashtable args;
    [NonSerialized] Kind kind;
    [NonSerialized] EaseType? ease;
    [NonSerialized] float time = 1f;
    [NonSerialized] float delay;
    [NonSerialized] float runningTime;
    [NonSerialized] float percentage;
    [NonSerialized] bool started;
    [NonSerialized] bool finished;
    [NonSerialized] float fromValue, toValue;
    [NonSerialized] Vector3 fromPosition, toPosition;

    /// <summary>Key, value, key, value, ... as a table.</summary>
    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(args.Length / 2);
        for (int i = 0; i < args.Length - 1; i += 2) table.Add(args[i], args[i + 1]);
        return table;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, CleanArgs(args), Kind.Value);
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, CleanArgs(args), Kind.Move);
    }

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        // The component is added first (Awake/OnEnable may run at once), then configured; the
        // tween itself starts from Update, after Start.
        iTween t = target.AddComponent<iTween>();
        t.args = args;
        t.kind = kind;
        if (args.Contains("time")) t.time = ToFloat(args["time"]);
        if (args.Contains("delay")) t.delay = ToFloat(args["delay"]);
        if (args.Contains("easetype")) t.ease = ParseEase(args["easetype"]);
    }

    // Keys are matched without regard to case ("EaseType" works like "easeType"), as in iTween.
    static Hashtable CleanArgs(Hashtable args)
    {
        var clean = new Hashtable(args.Count);
        foreach (DictionaryEntry e in args) clean[e.Key.ToString().ToLowerInvariant()] = e.Value;
        return clean;
    }

    static float ToFloat(object value) { return Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture); }

    // Named by the enum or by its name as a string.
    static EaseType ParseEase(object value)
    {
        return value is EaseType e ? e : (EaseType)Enum.Parse(typeof(EaseType), value.ToString(), true);
    }

    void Start()
    {
        if (args == null) Destroy(this);
    }

    void Update()
    {
        if (args == null || finished) return;
        if (!started)
        {
            if (delay > 0f)
            {
                delay -= Time.deltaTime;
                if (delay > 0f) return;
            }
            TweenStart();
        }
        if (percentage < 1f)
        {
            Apply(percentage);
            runningTime += Time.deltaTime;
            percentage = time > 0f ? runningTime / time : 1f;
        }
        else
        {
            TweenComplete();
        }
    }

    void TweenStart()
    {
        started = true;
        if (kind == Kind.Value)
        {
            fromValue = ToFloat(args["from"]);
            toValue = ToFloat(args["to"]);
        }
        else
        {
            fromPosition = toPosition = transform.position;
            if (args.Contains("x")) toPosition.x = ToFloat(args["x"]);
            if (args.Contains("y")) toPosition.y = ToFloat(args["y"]);
            if (args.Contains("z")) toPosition.z = ToFloat(args["z"]);
        }
        if (time <= 0f) percentage = 1f;
    }

    void Apply(float p)
    {
        if (kind == Kind.Value)
        {
            Callback("onupdate", Ease(fromValue, toValue, p));
        }
        else
        {
            transform.position = new Vector3(Ease(fromPosition.x, toPosition.x, p), Ease(fromPosition.y, toPosition.y, p), Ease(fromPosition.z, toPosition.z, p));
            Callback("onupdate", null);
        }
    }

    void TweenComplete()
    {
        finished = true;
        if (kind == Kind.Value) Callback("onupdate", toValue);
        else transform.position = toPosition;
        Destroy(this);
        Callback("oncomplete", null);
    }

    void Callback(string key, object value)
    {
        if (!(args[key] is string method)) return;
        GameObject target = args[key + "target"] as GameObject;
        if (target == null) target = gameObject;
        target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
    }

    // The share of the way covered at p (0 to 1): the eases the callers name, and an ease-out when
    // they name none.
    float Ease(float start, float end, float p)
    {
        float share;
        switch (ease)
        {
            case EaseType.linear:
                share = p;
                break;
            case EaseType.easeInQuad:
                share = p * p;
                break;
            case EaseType.spring:
                // Past the end and back, in shrinking swings that settle on it.
                share = 1f - Mathf.Cos(p * Mathf.PI * 2.5f) * (1f - p) * (1f - p);
                break;
            default:
                share = 1f - (1f - p) * (1f - p) * (1f - p);
                break;
        }
        return start + (end - start) * share;
    }
}
