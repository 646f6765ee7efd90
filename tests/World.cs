// Test helpers: every test starts from an empty engine, a fresh PlayerPrefs file and the game
// clock at zero; script exceptions are thrown to the test. City2017World adds the taxi game's
// ways through its uGUI screens.
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class World : IDisposable
{
    static World()
    {
        // The promo and settings servers' stand-in; the game's URLs reach it as their proxy.
        PromoServer.Start();
        Environment.SetEnvironmentVariable("http_proxy", PromoServer.ProxyUrl);
    }

    readonly StringWriter log = new StringWriter();
    readonly TextWriter stdout = Console.Out;

    /// <summary>What the program has written to standard output in this test.</summary>
    protected string Log { get { return log.ToString(); } }

    protected bool Logged(string text) { return Log.Contains(text); }

    protected World()
    {
        Console.SetOut(log);
        Engine.Reset();
        RestartStatics();
        Engine.ThrowExceptions = true;
        Application.productName = "City2017";
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
    }

    public virtual void Dispose()
    {
        Console.SetOut(stdout);
        Engine.Reset();
        if (File.Exists(PlayerPrefs.FilePath)) File.Delete(PlayerPrefs.FilePath);
    }

    static readonly List<(FieldInfo field, object value)> initialStatics = new List<(FieldInfo, object)>();

    /// <summary>The scripts' static fields as a new run of the program has them.</summary>
    protected static void RestartStatics()
    {
        if (initialStatics.Count == 0)
            foreach (Type t in typeof(City2017DataStore).Assembly.GetTypes())
            {
                if (t.ContainsGenericParameters) continue;
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) initialStatics.Add((f, f.GetValue(null)));
            }
        foreach (var (field, value) in initialStatics)
            field.SetValue(null, value is Array a ? a.Clone() : value);
    }

    /// <summary>Stops the program and starts it again; PlayerPrefs stay.</summary>
    protected static void Restart(string program)
    {
        Engine.ApplicationQuit();
        Engine.Reset();
        RestartStatics();
        PlayerPrefs.FilePath = PlayerPrefs.FilePath;
        Start(program);
    }

    /// <summary>Loads scene 0 of the program as the player does.</summary>
    protected static void Start(string program)
    {
        if (program == "city2017") City2017Scenes.Register();
        else LevelScenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Engine.Frame();
    }

    /// <summary>An IMGUI tap at a spot from the top left (down one frame, up the next), then a frame for the scene it loads.</summary>
    protected static void Tap(float x, float y)
    {
        Input.SetTouch(0, new Vector2(x, Screen.height - y));
        Engine.Frame();
        Input.SetTouch(0, null);
        Engine.Frame();
        Engine.Frame();
    }
}

/// <summary>
/// The taxi game's screens driven by their objects' names. A pointer event alone acts in the next
/// frame the caller runs; Click and HoldAsTyped run a frame after each event, as the player's
/// commands do. The frame counts differ, so each test keeps the kind it was written with.
/// </summary>
public abstract class City2017World : World
{
    protected static float Wallet { get { return City2017DataStore.GetWallet(); } }

    /// <summary>How far the taxi is out along the lane from the garage (the home spot).</summary>
    protected static float Along { get { return City2017Scenes.PlayerCar.transform.position.x - City2017Scenes.HomeSpot.transform.position.x; } }

    protected static bool Active(string name) { return Host.FindAny(name) is GameObject go && go.activeInHierarchy; }

    protected static string Text(string name) { return Host.FindAny(name).GetComponent<UnityEngine.UI.Text>().text; }

    /// <summary>The pointer event alone (press, release, click): no frame of its own.</summary>
    protected static void Pointer(string name, string kind) { Host.Pointer(Host.FindAny(name), kind); }

    protected static void Press(string name) { Pointer(name, "press"); }

    protected static void Release(string name) { Pointer(name, "release"); }

    /// <summary>The player's "click NAME": the click, then a frame.</summary>
    protected static void Click(string name)
    {
        Pointer(name, "click");
        Engine.Frame();
    }

    /// <summary>Pressed for the seconds, then released: no frame besides the wait's.</summary>
    protected static void Hold(string name, float seconds)
    {
        Press(name);
        Engine.Run(seconds);
        Release(name);
    }

    /// <summary>Pressed for the seconds, then released, as the player's press and release commands do: each followed by a frame.</summary>
    protected static void HoldAsTyped(string name, float seconds)
    {
        Press(name);
        Engine.Frame();
        Engine.Run(seconds);
        Release(name);
        Engine.Frame();
    }

    /// <summary>Steers left until half the shift is made, then right until the taxi runs along the road again.</summary>
    protected static void MoveLeft(float shift)
    {
        Transform car = City2017Scenes.PlayerCar.transform;
        float z = car.position.z;
        Press("Left Button");
        Until(() => car.position.z >= z + shift / 2f);
        Release("Left Button");
        Press("Right Button");
        Until(() => Mathf.DeltaAngle(car.eulerAngles.y, 90f) <= 0f);
        Release("Right Button");
    }

    /// <summary>Runs frames until done (checked before each frame) or the game time is up; whether done.</summary>
    protected static bool RunUntil(Func<bool> done, float seconds)
    {
        for (float end = Time.time + seconds; !done(); Engine.Frame())
            if (Time.time >= end) return false;
        return true;
    }

    /// <summary>Runs frames until done; the test fails when the game time is up first.</summary>
    protected static void Until(Func<bool> done, float seconds = 60f)
    {
        Assert.True(RunUntil(done, seconds), "timed out");
    }

    /// <summary>From the start to the steering choice as the player clicks: the bonus, then play.</summary>
    protected static void ToSteeringSelect()
    {
        Start("city2017");
        Engine.Run(8f);
        Click("Bonus Play Button");
        Engine.Run(3f);
        Click("Start Play Button");
        Engine.Run(3f);
    }

    /// <summary>On to the road: the arrows, then the engine; the HUD is on.</summary>
    protected static void ToRoad()
    {
        ToSteeringSelect();
        Click("Arrow Button");
        Engine.Run(3f);
        Click("Start Engine Button");
        Engine.Run(4.5f);
    }
}
