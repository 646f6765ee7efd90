// The taxi game's traffic cars, the lane network, lights, trash, pedestrians and street cars: managers in the city scene, pieces in the roads scene.
using System.Linq;
using UnityEngine;
using static Host;

public static partial class City2017Scenes
{
    /// <summary>Where Roads() puts Road 1 (its right edge, at the end nearest the garage).</summary>
    static readonly Vector3 Road1Start = HomePosition + new Vector3(20f, -0.25f, -3.75f);
    /// <summary>The helper distance of the loop's quarter curves (lanes at 26.25 and 18.75 from it).</summary>
    const float CurveRadius = 30f;
    /// <summary>
    /// Layers of the traffic (City2017TrafficLight puts its detector cubes on 24): the project's
    /// layer collision matrix lets the cars' bodies meet only the taxi and other cars, their
    /// front bumpers also the light detectors, and the light detectors nothing else; so cars
    /// neither wreck on nor stop for pickups, clients, pedestrians or street sensors. The taxi's
    /// sensors that are read by name ("PlayerCarCollider Traffic", "CarViewCollider") meet only
    /// the layer of their readers (street, client and spot detectors, street car spawns), and its
    /// car model's collider only walls: walkers, pickups and cars meet its "Car Collider" alone.
    /// </summary>
    const int PlayerLayer = 8, SensorLayer = 11, TrafficLayer = 12, BumperLayer = 14, DetectorLayer = 15, BodyLayer = 16, LightLayer = 24;

    static GameObject streetSpawnPrefab;

    /// <summary>
    /// The prefabs the street managers instantiate (traffic cars, trash, pedestrians, a street
    /// car spawn), the layer matrix, the shoulders along Road 1 under the gameplay object, and on
    /// the taxi the view collider that the street car spawns look for and the player layer of
    /// the colliders that traffic meets.
    /// </summary>
    static void TrafficCity()
    {
        Engine.BuildingAsset = true;
        GameObject[] cars = { TrafficCarPrefab("Traffic Sedan"), TrafficCarPrefab("Traffic Van") };
        Transform[] trash = new[] { "Trash Bag", "Trash Papers", "Trash Box" }.Select(n => Mesh(Obj(n)).transform).ToArray();
        GameObject[] people = { Walker("Man"), Walker("Woman") };
        GameObject streetCar = Mesh(Obj("Street Car"));
        Add<BoxCollider>(streetCar, ("size", new Vector3(2f, 1.5f, 4.5f)));
        Add<StreetNPC>(streetCar);
        streetSpawnPrefab = Obj("Street Spawn");
        streetSpawnPrefab.layer = DetectorLayer;
        Add<SphereCollider>(streetSpawnPrefab, ("isTrigger", true), ("radius", 16f));
        Add<NPCStreetSpawn>(streetSpawnPrefab, ("npCarPrefab", streetCar), ("playerCar", PlayerCar));
        Engine.BuildingAsset = false;

        for (int layer = 0; layer < 32; layer++)
        {
            if (layer != PlayerLayer && layer != TrafficLayer && layer != BumperLayer) Physics.IgnoreLayerCollision(TrafficLayer, layer);
            if (layer != PlayerLayer && layer != TrafficLayer && layer != LightLayer) Physics.IgnoreLayerCollision(BumperLayer, layer);
            if (layer != BumperLayer) Physics.IgnoreLayerCollision(LightLayer, layer);
            if (layer != DetectorLayer) Physics.IgnoreLayerCollision(SensorLayer, layer);
            if (layer != WallLayer) Physics.IgnoreLayerCollision(BodyLayer, layer);
        }
        Set(TrafficManager, "carPrefabs", cars);
        Set(TrashManager, "trashObjects", trash);
        Set(NpcManager, "npcObjects", people);
        Add<BoxCollider>(Obj("CarViewCollider", PlayerCar), ("isTrigger", true), ("size", new Vector3(2f, 1.5f, 4.5f)));
        PlayerCar.transform.Find("Car Collider").gameObject.layer = PlayerLayer;
        foreach (string name in new[] { "Car Collider/PlayerCarCollider Traffic", "CarViewCollider" })
            PlayerCar.transform.Find(name).gameObject.layer = SensorLayer;

        // Two 60-long shoulders on Road 1.
        Add<City2017ShoulderNPCManager>(Gameplay.gameObject, ("npcObjects", people), ("car", PlayerCar),
            ("manTextureOffset", Enumerable.Range(0, 8).Select(i => new Vector2(i / 8f, 0f)).ToArray()),
            ("womanTextureOffset", Enumerable.Range(0, 8).Select(i => new Vector2(i / 8f, 0.5f)).ToArray()));
        for (int i = 0; i < 2; i++)
        {
            GameObject shoulder = Obj("Shoulder " + (i + 1), Gameplay.gameObject);
            shoulder.transform.position = Road1Start + new Vector3(5f + 60f * i, 0f, 0f);
            shoulder.transform.eulerAngles = HomeRotation;
            GameObject detector = Mesh(Obj("Shoulder Detector", shoulder));
            Add<BoxCollider>(detector, ("isTrigger", true));
            Add<City2017ShoulderCarDetector>(detector);
            Add<City2017ShoulderManager>(shoulder, ("lengthCount", 4f), ("detector", detector),
                ("right", Point("Right", shoulder, City2017TrafficSettings.NPC_RIGHT_POSITION_2).gameObject),
                ("left", Point("Left", shoulder, City2017TrafficSettings.NPC_LEFT_POSITION_2).gameObject)).Configure();
        }
    }

    /// <summary>
    /// A traffic car as City2017TrafficCarL drives it: the root stays where it was made, the two
    /// axes run along the lane 4 apart, and "Car Body" (kinematic until a wreck) sits on the front
    /// axis facing from the back one. The body's trigger wrecks the car; the front bumper, ahead
    /// of it, brakes for what it meets.
    /// </summary>
    static GameObject TrafficCarPrefab(string name)
    {
        GameObject root = Obj(name), body = Mesh(Obj("Car Body", root));
        Add<Rigidbody>(body, ("isKinematic", true), ("useGravity", false));
        Add<City2017TrafficCarCollider>(Box("Body Collider", body, TrafficLayer, new Vector3(0f, 0.9f, -2f), new Vector3(2f, 1.2f, 5.6f), true));
        Box("Lod Collider", body, TrafficLayer, new Vector3(0f, 0.9f, -2f), new Vector3(2f, 1.2f, 5.6f), false).SetActive(false);
        Add<City2017TrafficCarFrontBumber>(Box("Front Bumper", body, BumperLayer, new Vector3(0f, 0.8f, 2.3f), new Vector3(1.8f, 0.8f, 3f), true));
        GameObject lamps = Obj("Lights", body);
        foreach (string lamp in new[] { "front_left", "front_right", "tail_left", "tail_right" })
        {
            Obj("light_" + lamp + "_ind", lamps);
            Obj("light_" + lamp + "_off", lamps);
        }
        Add<City2017TrafficCarLights>(root);
        Add<City2017TrafficCarL>(root, ("maxSpeed", 8f), ("carBody", body), ("frontAxis", Axis("Front Axis", root, 0f)), ("backAxis", Axis("Back Axis", root, -4f)),
            ("wheelFrontCenter", Obj("Wheel Front Center", body)), ("wheelFrontLeft", Obj("Wheel Front Left", body)), ("wheelFrontRight", Obj("Wheel Front Right", body)),
            ("wheelBackLeft", Obj("Wheel Back Left", body)), ("wheelBackRight", Obj("Wheel Back Right", body)));
        return root;
    }

    static Transform Axis(string name, GameObject car, float z)
    {
        GameObject axis = Mesh(Point(name, car, new Vector3(0f, 0f, z)).gameObject);
        Add<City2017TrafficCarAxis>(axis);
        return axis.transform;
    }

    static GameObject Box(string name, GameObject parent, int layer, Vector3 center, Vector3 size, bool trigger)
    {
        GameObject go = Obj(name, parent);
        go.layer = layer;
        Add<BoxCollider>(go, ("center", center), ("size", size), ("isTrigger", trigger));
        return go;
    }

    static GameObject Mesh(GameObject go)
    {
        go.AddComponent<MeshFilter>();
        go.AddComponent<MeshRenderer>();
        return go;
    }

    /// <summary>A walker who falls when hit: trigger capsule, animator, skinned body, ragdoll.</summary>
    static GameObject Walker(string name)
    {
        GameObject man = Obj(name);
        Add<CapsuleCollider>(man, ("isTrigger", true), ("center", new Vector3(0f, 1f, 0f)), ("radius", 0.4f));
        Add<Animator>(man);
        Add<SkinnedMeshRenderer>(Obj("Body", man)).sharedMaterial = new Material(Shader.Find("Standard")) { name = name };
        GameObject ragdoll = Obj("Ragdoll", man);
        Obj("Spine", ragdoll);
        ragdoll.SetActive(false);
        Add<City2017NPC>(man);
        Add<NPC>(man, ("ragDoll", ragdoll));
        return man;
    }

    /// <summary>
    /// A loop of lanes through Road 1: four left quarter curves and a straight back road, made and
    /// linked by the pieces' own tools; a traffic light halfway along the back road; a side
    /// street for the street cars on the garage side of Road 1.
    /// </summary>
    static void RoadsTraffic()
    {
        // Each piece starts where the one before ends: a straight's far end, or a left quarter
        // curve's exit, turned 90 degrees left.
        Transform at = Road.transform;
        float length = 130f;
        City2017TrafficLineGenerator Piece(string name, float straight)
        {
            GameObject go = Obj(name);
            go.transform.position = at.TransformPoint(length > 0f ? new Vector3(0f, 0f, length) : new Vector3(-CurveRadius, 0f, CurveRadius));
            go.transform.eulerAngles = at.eulerAngles + new Vector3(0f, length > 0f ? 0f : -90f, 0f);
            var piece = Add<City2017TrafficLineGenerator>(go, ("length", straight));
            if (straight > 0f)
            {
                piece.CreateLines();
                piece.CreateDetectors();
            }
            else
            {
                Set(piece, "helper", Point("Helper", go, new Vector3(-CurveRadius, 0f, 0f)).gameObject);
                piece.CreateCourve();
            }
            at = go.transform;
            length = straight;
            return piece;
        }
        City2017TrafficLineGenerator[] loop =
        {
            Road, Piece("Loop Curve 1", 0f), Piece("Loop Curve 2", 0f), Piece("Loop Road", 130f), Piece("Loop Curve 3", 0f), Piece("Loop Curve 4", 0f),
        };
        for (int i = 0; i < loop.Length; i++)
        {
            Set(loop[i], "toConnect", loop[(i + 1) % loop.Length].gameObject);
            loop[i].ConectLines();
        }
        TrafficLight(loop[3].gameObject);
        CloseLaneEnds();

        GameObject street = Obj("Side Street");
        var path = Add<SWS.BezierPathManager>(street, ("waypoints", Enumerable.Range(0, 3)
            .Select(i => Point("Waypoint " + (i + 1), street, Road1Start + new Vector3(65f * i, 0f, -11.25f))).ToArray()));
        Add<NPCStreet>(street, ("pathContainer", path), ("spawnPrefab", streetSpawnPrefab), ("maxCars", 2));
    }

    /// <summary>
    /// Lane ends the other parts' pieces leave open (a road that ends): one that meets another
    /// lane's start goes on there, any other turns round into the piece's opposite lane, so no
    /// traffic car runs out of lane points.
    /// </summary>
    static void CloseLaneEnds()
    {
        City2017TrafficLineGenerator[] pieces = Object.FindObjectsOfType<City2017TrafficLineGenerator>();
        Transform[] starts = pieces.SelectMany(Lanes).Select(lane => lane.GetChild(0)).ToArray();
        foreach (City2017TrafficLineGenerator piece in pieces)
        {
            Transform[] lanes = Lanes(piece);
            for (int i = 0; i < lanes.Length; i++)
            {
                var end = lanes[i].GetChild(lanes[i].childCount - 1).GetComponent<City2017TrafficPoint>();
                if (end.GetNextPoint()) continue;
                Transform next = starts.FirstOrDefault(start => Vector3.Distance(start.position, end.transform.position) < 0.5f);
                end.nextPoint = new[] { next ?? lanes[lanes.Length - 1 - i].GetChild(0) };
            }
        }
    }

    static Transform[] Lanes(City2017TrafficLineGenerator piece)
    {
        return Enumerable.Range(1, piece.isFourLine ? 4 : 2).Select(i => piece.transform.Find("Line " + i)).ToArray();
    }

    /// <summary>
    /// A crossing light on a two-lane piece: the holder (disabled) keeps the lamp modules, its
    /// child "TrafficLight" runs the cycle and makes the detector cubes; at scale 10 the cubes of
    /// pair 1-2 stand in the lanes 10-15 before the middle, and its own trigger, which counts the
    /// bumpers in the crossing, covers 5 each way. Modules 1 and 2 are this road's lamps (red
    /// while cubes 1-2 stand), 3 and 4 those of the crossing road.
    /// </summary>
    static void TrafficLight(GameObject piece)
    {
        GameObject crossing = Point("Crossing", piece, new Vector3(-7.5f, 0f, 65f)).gameObject;
        var modules = new City2017TrafficLightModule[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject module = Point("Light Module " + (i + 1), crossing, new Vector3(i % 2 == 0 ? -8f : 8f, 0f, i < 2 ? 6f : -6f)).gameObject;
            modules[i] = Add<City2017TrafficLightModule>(module, ("lightGreen", new[] { Obj("Green", module) }),
                ("lightYellow", new[] { Obj("Yellow", module) }), ("lightRed", new[] { Obj("Red", module) }));
        }
        Add<City2017TrafficLight>(crossing, ("lightModule1", modules[0]), ("lightModule2", modules[1]), ("lightModule3", modules[2]),
            ("lightModule4", modules[3])).enabled = false;
        GameObject light = Mesh(Obj("TrafficLight", crossing));
        light.layer = LightLayer;
        light.transform.localScale = new Vector3(10f, 10f, 10f);
        Add<BoxCollider>(light, ("isTrigger", true));
        Add<City2017TrafficLight>(light);
    }
}
