/*
 * Holds three static screen-name strings and static entry points for alerts, sharing, saving a
 * screenshot to the gallery and toasts. Every method body is empty, so none of these calls has any
 * effect.
 */
using UnityEngine;

public class AndroidPlugin: MonoBehaviour {
    public static string LAST_SCREEN_NAME;
    public static string LAST_SCREEN_FILE_NAME;
    public static string LAST_SCREEN_DIR_NAME;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public static void showAlert(string ObjectName, string FunctionName, string AlertTitle, string AlertMessage, string PositiveButton, string NegativeButton) {
    }

    public static void showShare(string title, string body, string dir, string imageName) {
    }

    public static void screenToGallery(string dir, string imageName) {
    }

    public static void showToast(string toast) {
    }
}
