/*
 * Holds game-wide settings and session analytics in one object that persists across scenes. The
 * first instance to run Start becomes INSTANCE and copies its Inspector values into the static
 * GameSettings. It can also derive the star time thresholds. Static flags record whether the end
 * or pause screen is showing, and LevelStart counts plays and resets those flags. When the
 * application exits, all of this is reported to GameAnalytics and Unity Analytics.
 */
using System.Collections.Generic;
using UnityEngine;
using GameAnalyticsSDK;
using UnityEngine.SceneManagement;



public class GameSettingsCore: MonoBehaviour {

    public bool customStarTime = true;
    public int levelCount = 16;
    public int gameId;
    public int[] starTime;
    public int levelPlayed = 0;
    public static bool endIsActive;
    public static bool pauseIsActive;


    public static GameSettingsCore INSTANCE;

    // Start is called before the first frame update
    void Start() {
        // A later copy, for example one in a reloaded scene, returns here without registering or
        // persisting. Its object is not destroyed, though, so its Update still runs.
        if (INSTANCE)
            return;
        INSTANCE = this;

        Debug.Log("GameSettingsCore Start");
        // Keeps the first instance alive across scene loads, so INSTANCE stays valid for
        // LevelStart.
        DontDestroyOnLoad(this.gameObject);
        GameAnalytics.NewDesignEvent("Start Game");


        GameSettings.customStarTime = customStarTime;
        GameSettings.LEVELS_COUNT = levelCount;
        GameSettings.GAME_BANNER_ID = gameId;
        if (customStarTime)
            PreparationData();
    }

    // Update is called once per frame
    void Update() {
        // Escape sends the same exit analytics that Unity triggers when the application quits.
        if (Input.GetKeyDown(KeyCode.Escape))
            OnApplicationQuit();
    }

    /// <summary>
    /// Derives the star thresholds as multiples of each level's base time. A base time of 20 gives
    /// 100 for one star, 60 for two and 40 for three. The GameSettings arrays must be at least as
    /// long as starTime.
    /// </summary>
    void PreparationData() {
        for (int i = 0; i < starTime.Length; i++) {
            GameSettings.oneStar[i] = starTime[i] * 5;
            GameSettings.twoStar[i] = starTime[i] * 3;
            GameSettings.threeStar[i] = starTime[i] * 2;
        }
    }

    void OnApplicationQuit() {
        
        Scene scene = SceneManager.GetActiveScene(); 
        Debug.Log("Application ending on end screen" + endIsActive);
        Debug.Log("Application ending on pause screen" + pauseIsActive);
        Debug.Log("Application ending scene is " + scene.name);
        Debug.Log("Application ending after " + Time.time + " seconds");
        Debug.Log("Application ending after level " + levelPlayed + " plays");

        GameAnalytics.NewDesignEvent("Application ending after seconds", Time.time);
        GameAnalytics.NewDesignEvent("Application ending after level plays", (float)levelPlayed);
        GameAnalytics.NewDesignEvent("Application ending scene "+ scene.name );

        if (endIsActive)
            GameAnalytics.NewDesignEvent("Application ending on end scene");
        if (pauseIsActive)
            GameAnalytics.NewDesignEvent("Application ending on pause scene");


        string scenePlay = scene.name;
        string parentScene = "Normal";
        if (endIsActive) parentScene = "End";
        // Checked after End, so Pause wins when both flags are set.
        if (pauseIsActive) parentScene = "Pause";
        string analyticsType = "Exit";

        var eventData = new Dictionary<string, object>();
        eventData.Add("Scene", scenePlay);
        eventData.Add("Screen", parentScene);
        eventData.Add("Time", Time.time);
        eventData.Add("Levels", levelPlayed);
        UnityEngine.Analytics.Analytics.CustomEvent(analyticsType, eventData);


    }

    /// <summary>
    /// Needs INSTANCE to have been set by a Start call. Otherwise the increment throws a
    /// NullReferenceException.
    /// </summary>
    public static void LevelStart() {
        INSTANCE.levelPlayed++;
        endIsActive = false;
        pauseIsActive = false;
    }
}
