/*
 * Holds static game-wide settings: the ad unit ids returned to callers, screen scale factors
 * relative to a 1920 by 1200 reference layout, and the index of the active level. Everything is
 * static, so a value set through one call is seen by every reader for the rest of the session.
 */
using UnityEngine;

public class CoreSettings : MonoBehaviour
{

    /// <summary>
    /// getInterAdId and getBannerAdId return these two fields; the per-game constants below are not
    /// read by either getter.
    /// </summary>
    private static string INTERSTISIALS_AD_ID = "YOUR_CUBE_AMBULANCE_INTERSTITIAL_AD_UNIT_ID";
    private static string BANNER_AD_ID = "YOUR_CUBE_AMBULANCE_BANNER_AD_UNIT_ID";

    private const string game4x4Real_INTERSTISIALS = "YOUR_4X4_REAL_INTERSTITIAL_AD_UNIT_ID";
    private const string game4x4Real_BANNER = "YOUR_4X4_REAL_BANNER_AD_UNIT_ID";

    private const string game4x4Cartoon_INTERSTISIALS = "YOUR_4X4_CARTOON_INTERSTITIAL_AD_UNIT_ID";
    private const string game4x4Cartoon_BANNER = "YOUR_4X4_CARTOON_BANNER_AD_UNIT_ID";

    private const string gameSUVDesertReal_INTERSTISIALS = "YOUR_SUV_DESERT_REAL_INTERSTITIAL_AD_UNIT_ID";
    private const string gameSUVDesertReal_BANNER = "YOUR_SUV_DESERT_REAL_BANNER_AD_UNIT_ID";

    private const string gameSUVDesertCartoon_INTERSTISIALS = "YOUR_SUV_DESERT_CARTOON_INTERSTITIAL_AD_UNIT_ID";
    private const string gameSUVDesertCartoon_BANNER = "YOUR_SUV_DESERT_CARTOON_BANNER_AD_UNIT_ID";

    private const string gameWarRescue_INTERSTISIALS = "YOUR_WAR_RESCUE_INTERSTITIAL_AD_UNIT_ID";
    private const string gameWarRescue_BANNER = "YOUR_WAR_RESCUE_BANNER_AD_UNIT_ID";

    private const string gameWinterRescue_INTERSTISIALS = "YOUR_WINTER_RESCUE_INTERSTITIAL_AD_UNIT_ID";
    private const string gameWinterRescue_BANNER = "YOUR_WINTER_RESCUE_BANNER_AD_UNIT_ID";

    private const string gameFarmingRescue_INTERSTISIALS = "YOUR_FARMING_RESCUE_INTERSTITIAL_AD_UNIT_ID";
    private const string gameFarmingRescue_BANNER = "YOUR_FARMING_RESCUE_BANNER_AD_UNIT_ID";

    private const string gameLumberjack_INTERSTISIALS = "YOUR_LUMBERJACK_INTERSTITIAL_AD_UNIT_ID";
    private const string gameLumberjack_BANNER = "YOUR_LUMBERJACK_BANNER_AD_UNIT_ID";

    private const string gameAnimalRescue_INTERSTISIALS = "YOUR_ANIMAL_RESCUE_INTERSTITIAL_AD_UNIT_ID";
    private const string gameAnimalRescue_BANNER = "YOUR_ANIMAL_RESCUE_BANNER_AD_UNIT_ID";

    private const string gameUAZ_INTERSTISIALS = "YOUR_UAZ_INTERSTITIAL_AD_UNIT_ID";
    private const string gameUAZ_BANNER = "YOUR_UAZ_BANNER_AD_UNIT_ID";

    private const string gameMOUNTAIN_INTERSTISIALS = "YOUR_MOUNTAIN_INTERSTITIAL_AD_UNIT_ID";
    private const string gameMOUNTAIN_BANNER = "YOUR_MOUNTAIN_BANNER_AD_UNIT_ID";

    private const string gameTRUCK_INTERSTISIALS = "YOUR_TRUCK_INTERSTITIAL_AD_UNIT_ID";
    private const string gameTRUCK_BANNER = "YOUR_TRUCK_BANNER_AD_UNIT_ID";

    private const string gameTaxi_INTERSTISIALS = "YOUR_TAXI_INTERSTITIAL_AD_UNIT_ID";
    private const string gameTaxi_BANNER = "YOUR_TAXI_BANNER_AD_UNIT_ID";

    private const string gameCubeAmbulance_INTERSTISIALS = "YOUR_CUBE_AMBULANCE_INTERSTITIAL_AD_UNIT_ID";
    private const string gameCubeAmbulance_BANNER = "YOUR_CUBE_AMBULANCE_BANNER_AD_UNIT_ID";

    /// <summary>
    /// Reference resolution for scaling. On a 1280 by 800 screen both factors are about 0.667, so
    /// scaleX(300) gives 200.
    /// </summary>
    private const float orginalWidth = 1920;
    private const float orginalHeight = 1200;
    public static float SCALE_X = 1;
    public static float SCALE_Y = 1;

    /// <summary>
    /// -1 means no level has been set; GetActiveLevel reports it as 0.
    /// </summary>
    private static int ACTIVE_LEVEL = -1;

    public static string getInterAdId()
    {
        return INTERSTISIALS_AD_ID;
    }
    public static string getBannerAdId()
    {
        return BANNER_AD_ID;
    }
    public static void init()
    {
        // Keeps the screen from dimming during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
    /// <summary>
    /// Clears the background of the default button style in all four states of the current GUI
    /// skin. GUI.skin can only be used from inside OnGUI.
    /// </summary>
    public static void hideButtons()
    {
        GUI.skin.button.normal.background = null;
        GUI.skin.button.focused.background = null;
        GUI.skin.button.hover.background = null;
        GUI.skin.button.active.background = null;
    }

    public static float getScaleX()
    {
        // Dividing by a float constant keeps the fraction; integer division would give 0 for any
        // screen narrower than the reference.
        return Screen.width / orginalWidth;
    }
    public static float getScaleY()
    {
        return Screen.height / orginalHeight;
    }
    public static float scaleX(float val)
    {
        return val * getScaleX();
    }
    public static float scaleY(float val)
    {
        return val * getScaleY();
    }
    /// <summary>
    /// Any value is stored; negative values read back as 0.
    /// </summary>
    public static void SetActiveLevel(int level)
    {
        ACTIVE_LEVEL = level;
    }
    public static int GetActiveLevel()
    {
        // Clamping lets callers such as Compass index their per-level arrays directly, so
        // SetActiveLevel(-5) reads back as 0.
        if (ACTIVE_LEVEL<0)
        {
            return 0;
        }
        return ACTIVE_LEVEL;
    }
}
