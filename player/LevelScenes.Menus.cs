// The level framework's menu scenes: title, steering menu, level menu and the car showroom. The
// title makes the persistent core (GameCore and the shared services) from a prefab on first display.
using System;
using System.Linq;
using UnityEngine;
using static Host;

public static partial class LevelScenes
{
    /// <summary>Blank textures for the named fields (the IMGUI screens' art).</summary>
    static (string, object)[] Art(params string[] fields)
    {
        return fields.Select(f => (f, (object)new Texture2D(1, 1) { name = f })).ToArray();
    }

    /// <summary>Arrow art has a size: the arrows' button rects are worked out from it.</summary>
    static void Arrows(Component menu)
    {
        Set(menu, "leftArrowTexture", new Texture2D(96, 160) { name = "arrow_left" });
        Set(menu, "rightArrowTexture", new Texture2D(96, 160) { name = "arrow_right" });
    }

    static void Title()
    {
        Assets();
        // The build's MORE_CAR setting (a car showroom between the level menu and the level).
        if (Environment.GetCommandLineArgs().Contains("MORE_CAR")) GameSettings.MORE_CAR = true;
        GameObject screen = Obj("Start Screen");
        Add<HUD_StartScreen>(screen, Art("backgroundTexture", "captionTexture", "startTexture")).corePrefab = CorePrefab();
        Add<PromoIcon>(screen);
        Add<StartAppBackPlugin>(screen);
        // The full-screen promo over the title, once the promo server has sent its banner.
        Add<SelfBanner>(Obj("Self Banner"), ("overlayTexture", new Texture2D(1, 1) { name = "overlay" }), ("depth", -20));
    }

    /// <summary>The core the title instantiates once per run: it survives every scene load.</summary>
    static GameObject CorePrefab()
    {
        Engine.BuildingAsset = true;
        GameObject core = Obj("GameCore");
        Engine.BuildingAsset = false;
        Add<GameCore>(core);
        Add<SoundClass>(core);
        Add<Server>(core);
        Add<LocalNotification>(core);
        Add<GameSettingsCore>(core, ("customStarTime", true), ("levelCount", 16),
            ("starTime", new[] { 23, 26, 39, 36, 36, 39, 43, 48, 46, 44, 56, 54, 56, 50, 55, 61 }));
        return core;
    }

    static void SteeringMenu()
    {
        Assets();
        Add<HUD_SteeringMenu>(Obj("Steering Menu"), Art("backgroundTexture", "captionTexture", "homeTexture",
            "button1Texture", "button2Texture", "button3Texture", "star_texture"));
    }

    /// <summary>The 16 levels on two pages: 6 by 2 tiles a page.</summary>
    static void LevelMenu()
    {
        Assets();
        HUD_LevelMenu menu = Add<HUD_LevelMenu>(Obj("Level Menu"), Art("backgroundTexture", "captionTexture", "homeTexture",
            "star0Texture", "star1Texture", "star2Texture", "star3Texture", "blockTexture", "blockAdTexture", "star_texture"));
        menu.nomRows = 2;
        Arrows(menu);
    }

    /// <summary>Scene 3 under MORE_CAR: three cars on a platform that slides a page (9 units) per car, and a paint preview.</summary>
    static void CarMenu()
    {
        Assets();
        GameObject platform = Obj("Platform");
        var cars = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            cars[i] = Car("Car " + (i + 1), platform);
            cars[i].transform.localPosition = new Vector3(9f * i, 0f, 0f);
            Add<CarRotate>(cars[i]);
        }
        HUD_CarMenu menu = Add<HUD_CarMenu>(Obj("Car Menu"), Art("homeTexture", "nextTexture", "captionTexture",
            "blockTexture", "selectTexture", "star_texture"));
        Arrows(menu);
        Set(menu, "platformObject", platform);
        for (int i = 0; i < 3; i++) Set(menu, "car" + (i + 1), cars[i]);
        Set(menu, "blockMaterial", new Material(Shader.Find("Standard")) { name = "block" });
        GameObject paint = Car("Paint Car", null);
        Galery galery = Add<Galery>(Obj("Galery"), Art("texture1", "texture2", "texture3"));
        galery.carObj = paint;
        galery.carBodyObj = paint.transform.Find("Body").gameObject;
    }

    static GameObject Car(string name, GameObject parent)
    {
        GameObject car = Obj(name, parent);
        Add<MeshRenderer>(Obj("Body", car)).sharedMaterial = new Material(Shader.Find("Standard")) { name = "paint" };
        return car;
    }
}
