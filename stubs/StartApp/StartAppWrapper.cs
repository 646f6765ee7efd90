// Stand-in for the StartApp ad SDK wrapper: log lines only; showAd logs the interstitial it stands
// for, and onBackPressed shows none, so it returns false and the caller goes on with its own back
// handling.
using UnityEngine;

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void init() { Debug.Log("StartApp: init"); }

        public static void loadAd() { Debug.Log("StartApp: loadAd"); }

        public static void showAd() { Debug.Log("StartApp: showAd (an interstitial)"); }

        public static bool onBackPressed(string gameObjectName)
        {
            Debug.Log("StartApp: onBackPressed from " + gameObjectName + " (no ad shown)");
            return false;
        }
    }
}
