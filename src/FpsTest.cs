/*
 * Provides performance-tuning controls for frame rate, vsync, render resolution, a post-processing
 * flag and the visibility of scene groups. Start applies the defaults and records the screen's
 * native resolution. Every later resolution change is computed from that recorded size. Each
 * Change method moves one setting to its next state, either cycling through fixed values or
 * flipping an object's active state.
 */
using UnityEngine;

public class FpsTest : MonoBehaviour {
    private bool drawButtons = true;
    /// <summary>
    /// Index into the frame-rate cycle in ChangeFps, 0 to 5. It starts at 0 even though Start sets
    /// 60 fps, so the first ChangeFps call moves to index 1, which is 15 fps.
    /// </summary>
    private int fpsType = 0;
    private int vSyncType = 0;
    private int resType = 0;
    private int timeType = 0;
    private bool isPostEnable = false;
    /// <summary>
    /// Native size captured in Start. ChangeResolution scales from these values rather than from
    /// the current size, so repeated changes never compound.
    /// </summary>
    private int orginalResolutionWidth;
    private int orginalResolutionHeight;

    [SerializeField]
    private GameObject buildings;
    [SerializeField]
    private GameObject lod;
    [SerializeField]
    private GameObject traffic;
    [SerializeField]
    private GameObject gps;
    [SerializeField]
    private GameObject road;
    [SerializeField]
    private GameObject gpsContent;
    [SerializeField]
    private GameObject gui3d;
    [SerializeField]
    private GameObject car;
    [SerializeField]
    private GameObject gui;
    [SerializeField]
    private GameObject pavements;
    [SerializeField]
    private GameObject rootObject;

    // Use this for initialization
    void Start() {
        Application.targetFrameRate = 60;
        QualitySettings.vSyncCount = 1;
        orginalResolutionWidth = Screen.currentResolution.width;
        orginalResolutionHeight = Screen.currentResolution.height;
        // Applies the reduced resolution half a second after startup instead of immediately.
        Invoke("SetResolution", 0.5f);
    }

    /// <summary>
    /// Halves the native resolution but keeps the width at no less than 800, keeping the aspect
    /// ratio. For example, 1280x720 halves to 640 wide, which is raised to 800, and the height
    /// becomes 720*800/1280 = 450.
    /// </summary>
    void SetResolution() {
        var resRatio = 0.5f;
        int width = (int) (orginalResolutionWidth * resRatio);
        int height = (int) (orginalResolutionHeight * resRatio);
        if (width < 800) {
            width = 800;
            // Multiplies before dividing so that integer division does not truncate the ratio to
            // zero.
            height = orginalResolutionHeight*width/orginalResolutionWidth;
        }
        Screen.SetResolution(width, height, true);
    }

    private void ChangeFps() {
        fpsType++;
        if (fpsType == 6) {
            fpsType = 0;
        }
        if (fpsType == 0) {
            // -1 tells Unity to use the platform's default frame rate. Indices 1 to 5 select 15,
            // 30, 45, 60 and 200 fps.
            Application.targetFrameRate = -1;
        } else if (fpsType == 1) {
            Application.targetFrameRate = 15;
        } else if (fpsType == 2) {
            Application.targetFrameRate = 30;
        } else if (fpsType == 3) {
            Application.targetFrameRate = 45;
        } else if (fpsType == 4) {
            Application.targetFrameRate = 60;
        } else {
            Application.targetFrameRate = 200;
        }

    }

    private void ChangeSyncType() {
        vSyncType++;
        if (vSyncType == 3) {
            vSyncType = 0;
        }
        // Cycles vSyncCount through 0, 1 and 2. While it is nonzero, Unity ignores
        // Application.targetFrameRate, so ChangeFps has no visible effect.
        if (vSyncType == 0) {
            QualitySettings.vSyncCount = 0;
        } else if (vSyncType == 1) {
            QualitySettings.vSyncCount = 1;
        } else {
            QualitySettings.vSyncCount = 2;
        }

    }

    private void ChangeResolution() {

        resType++;
        if (resType == 6) {
            resType = 0;
        }

        var ratio = 1f;
        // Cycles the scale from 100% down to 50% in 10% steps. For example, index 1 turns
        // 1920x1080 into 1728x972, and index 5 returns to half size.
        switch (resType) {
            case 0:
                ratio = 1f;
                break;
            case 1:
                ratio = 0.9f;
                break;
            case 2:
                ratio = 0.8f;
                break;
            case 3:
                ratio = 0.7f;
                break;
            case 4:
                ratio = 0.6f;
                break;
            case 5:
                ratio = 0.5f;
                break;
        }

        Screen.SetResolution((int)(orginalResolutionWidth * ratio), (int)(orginalResolutionHeight * ratio), true);

    }

    private void ChangePostprocessing() {
        // Only flips the flag. Nothing in this class reads it.
        isPostEnable = !isPostEnable;  
    }

    private void ChangeBuildings() {
        // Each toggle inverts the object's own active flag. An object whose parent is inactive
        // stays hidden even when this flag is on.
        buildings.SetActive(!buildings.activeSelf);
    }

    private void ChangeLod() {
        lod.SetActive(!lod.activeSelf);
    }
    private void ChangeTraffic() {
        traffic.SetActive(!traffic.activeSelf);
    }
    private void ChangeGPS() {
        gps.SetActive(!gps.activeSelf);
    }
    private void ChangeRoad() {
        road.SetActive(!road.activeSelf);
    }
    private void ChangeGPSContent() {
        gpsContent.SetActive(!gpsContent.activeSelf);
    }
    private void ChangGui3d() {
        gui3d.SetActive(!gui3d.activeSelf);
    }

    private void ChangeCarContent() {
        car.SetActive(!car.activeSelf);
    }

    private void ChangeGui() {
        gui.SetActive(!gui.activeSelf);
    }
    private void ChangePavements() {
        pavements.SetActive(!pavements.activeSelf);
    }
}
