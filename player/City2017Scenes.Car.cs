// The player's taxi in the city scene, its camera rig, and the car models that City2017CarManager
// loads from Resources ("Car_<name>") to rebuild the taxi's body.
using System.Reflection;
using UnityEngine;
using static Host;

public static partial class City2017Scenes
{
    /// <summary>The garage where City2017CarManager.SetHomePosition puts the car (facing +x).</summary>
    static readonly Vector3 HomePosition = new Vector3(-1816.3f, 22.52f, 382.6f);
    static readonly Vector3 HomeRotation = new Vector3(0f, 90f, 0f);

    /// <summary>The cars of both car lists (shop data); the first is the one every player owns.</summary>
    static readonly CarShopPrefab[] Cars =
    {
        new CarShopPrefab { name = "NYC_Taxi", price = 0f, speed = 2f, fuel = 2f, condition = 3f },
        new CarShopPrefab { name = "Yellow_Cab", price = 5000f, speed = 3f, fuel = 3f, condition = 3f },
        new CarShopPrefab { name = "Sport_Cab", price = 15000f, speed = 5f, fuel = 2f, condition = 2f },
    };

    public static GameObject PlayerCar;
    public static VehicleControl CarControl;
    /// <summary>The gauges in front of the outside camera (City2017CarClocks).</summary>
    public static GameObject Clocks;

    /// <summary>Registers "Car_<name>" for every car: prefabs that never run until instantiated.</summary>
    static void CarPrefabs()
    {
        Engine.BuildingAsset = true;
        foreach (CarShopPrefab car in Cars) Resources.Register("Car_" + car.name, CarPrefab(car.name));
        Engine.BuildingAsset = false;
    }

    /// <summary>
    /// A car model as City2017CarManager.ChangeCar takes it apart: its body (holding
    /// City2017CarPrefab) is copied under the taxi's body, then the door, the collider (three
    /// levels down), the lamps and the anchor points are taken from the copy.
    /// </summary>
    static GameObject CarPrefab(string name)
    {
        GameObject root = Obj("Car_" + name), body = Obj(name + " Body", root), door = Obj("Door", body);
        GameObject collider = Obj("Collider", Obj("Colliders", body)), lamps = Obj("Lights", body);
        collider.layer = BodyLayer;
        Add<BoxCollider>(collider, ("size", new Vector3(2f, 1.5f, 4.5f)));
        var lights = Add<City2017CarPrefabLights>(lamps, ("lights", Parts<City2017CarPrefabLights.Light>(lamps)),
            ("tailLights", Parts<City2017CarPrefabLights.TailLight>(lamps)), ("trunkLights", Parts<City2017CarPrefabLights.TrunkLight>(lamps)));
        Wire(Add<City2017CarPrefab>(body, ("bodyCollider", collider), ("lights", lights), ("wheels", Parts<City2017CarPrefab.Wheel>(body)),
            ("body", new City2017CarPrefab.Body { body = body, scale = Vector3.one }),
            ("door", new City2017CarPrefab.Door { body = door, scale = Vector3.one })));
        Add<City2017TaxiDoor>(root, ("door", door));
        return root;
    }

    /// <summary>
    /// A part list of a car model: an object named after each GameObject field; a lamp's "_CRASH"
    /// part is hidden, as a model has it until the lamp breaks.
    /// </summary>
    static T Parts<T>(GameObject parent) where T : new()
    {
        var parts = new T();
        foreach (FieldInfo f in typeof(T).GetFields())
        {
            GameObject part = Obj(f.Name, parent);
            if (f.Name.EndsWith("_CRASH")) part.SetActive(false);
            f.SetValue(parts, part);
        }
        return parts;
    }

    /// <summary>
    /// The taxi (a body without gravity: the stand-in has no ground to land on) with what the
    /// scripts look up on it, and the outside camera rig that follows it.
    /// </summary>
    static void Car()
    {
        GameObject car = PlayerCar = Obj("Player Car");
        car.transform.position = HomePosition;
        car.transform.eulerAngles = HomeRotation;
        Add<Rigidbody>(car, ("useGravity", false));
        CarControl = Add<VehicleControl>(car);
        Add<City2017Car>(car);
        GameObject shell = Obj("Body", car), door = Obj("Door", shell), bodyCollider = Obj("Body Collider", shell);
        bodyCollider.layer = BodyLayer;
        Add<BoxCollider>(bodyCollider, ("size", new Vector3(2f, 1.5f, 4.5f)));
        Add<City2017TaxiDoor>(car, ("door", door));
        Wire(Add<City2017CarLights>(car, ("car", CarControl)));
        var tires = Wire(Add<City2017TireController>(car, ("vc", CarControl), ("speed", 20f), ("wheelAngle", 30f)));
        GameObject inside = Obj("Inside", car);
        inside.SetActive(false);

        // The outside camera eases after two points on the car; the inside one sits in the cabin.
        Transform outTarget = Point("Camera Out Target", car, new Vector3(0f, 1f, 2f));
        Transform outPosition = Point("Camera Out Position", car, new Vector3(0f, 2.5f, -6f));
        GameObject rig = Obj("Camera Rig");
        rig.transform.position = outPosition.position;
        var drift = Add<DriftCamera>(rig, ("positionTarget", outPosition), ("lookAtTarget", outTarget));
        GameObject outside = MainCamera("Camera Outside", rig, Vector3.zero);
        var shake = Wire(Add<ObjectShake>(outside));
        GameObject cabin = MainCamera("Camera Inside", car, new Vector3(-0.4f, 1.1f, 0f));
        cabin.SetActive(false);
        Clocks = Obj("Clocks", outside);
        Wire(Add<City2017CarClocks>(Clocks));

        // Street detectors react to the traffic collider by its name.
        GameObject collider = Obj("Car Collider", car);
        Add<BoxCollider>(collider, ("size", new Vector3(2f, 1.5f, 4.5f)));
        Wire(Add<City2017CarCollider>(collider, ("cameraOut", shake), ("vc", CarControl)));
        Add<BoxCollider>(Obj("PlayerCarCollider Traffic", collider), ("isTrigger", true), ("size", new Vector3(10f, 3f, 10f)));

        Add<City2017CarSettings>(CarSettings.gameObject, ("car", car), ("carControl", CarControl));
        Add<City2017ClientMenager>(Gameplay.gameObject, ("car", car), ("carHandTarget", Point("Client Hand Target", car, new Vector3(0.9f, 0.6f, 0f))), ("traffic", Traffic));
        Add<City2017CarRespawn>(Respawn.gameObject, ("car", car));
        GameObject shop = Obj("Shop");
        Add<City2017CarManager>(CarManager.gameObject, ("playerCar", car), ("playerCarBody", shell), ("playerCarBodyMesh", Obj("Mesh", shell)),
            ("playerCarBodyDoor", door), ("carColliderGameObject", bodyCollider), ("tireController", tires), ("carLights", car.GetComponent<City2017CarLights>()),
            ("playerCarBodyTurbo1", Obj("Turbo 1", car)), ("playerCarBodyTurbo2", Obj("Turbo 2", car)), ("playerCarClient", Obj("Client", car)),
            ("playerCarClientOut", Obj("Client Out", car)), ("playerCarFuelPistol", Obj("Fuel Pistol", car)),
            ("shopCamera", Add<Camera>(Obj("Shop Camera", shop)).gameObject), ("carPositon", Obj("Shop Car Position", shop).transform));
        Add<City2017CameraMenager>(CameraManager.gameObject, ("cameraOutside", outside), ("cameraInside", cabin), ("carBody", shell), ("carInside", inside),
            ("cameraOutTarget", outTarget), ("cameraOutPosition", outPosition), ("cameraOutTargetStart", Point("Camera Out Target Start", car, outTarget.localPosition)),
            ("cameraOutPositionStart", Point("Camera Out Position Start", car, outPosition.localPosition)), ("driftCamera", drift));
    }

    static Transform Point(string name, GameObject parent, Vector3 localPosition)
    {
        Transform t = Obj(name, parent).transform;
        t.localPosition = localPosition;
        return t;
    }

    static GameObject MainCamera(string name, GameObject parent, Vector3 localPosition)
    {
        GameObject go = Point(name, parent, localPosition).gameObject;
        go.AddComponent<Camera>();
        go.tag = "MainCamera";
        return go;
    }
}
