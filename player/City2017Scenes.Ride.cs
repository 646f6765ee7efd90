// The taxi game's clients, the fare, pickups and what the ride needs: managers in the city scene, pieces in the roads scene.
using UnityEngine;
using static Host;

public static partial class City2017Scenes
{
    /// <summary>The waiting client that City2017ClientMenager copies beside a street detector (an asset).</summary>
    public static GameObject ClientPrefab;
    public static City2017GUISummary Summary;
    public static City2017GUIFailTicket FailTicket;
    public static City2017Water Water;
    public static NPC RoadWorker;
    public static City2017TrafficLineGenerator Slipway;
    /// <summary>The rear lamps' hit boxes, and the walls that are all they meet (the project's layer collision matrix).</summary>
    const int LampLayer = 9, WallLayer = 10;

    /// <summary>
    /// The fare counter, the GPS, the client prefab, the pickup templates, the phone's pickup
    /// popups, the summary and fail-ticket screens, and the taxi's weight and damage smoke.
    /// </summary>
    static void Ride()
    {
        Add<City2017Fare>(Gameplay.gameObject);
        Gps();

        Engine.BuildingAsset = true;
        ClientPrefab = Client();
        GameObject emoticon = Obj("Angry Emoticon");
        emoticon.AddComponent<City2017ClientFace>();
        Engine.BuildingAsset = false;
        Set(TrafficManager, "clientPrefab", ClientPrefab);

        // The pickups are inactive scene objects that carry the car and the phone, which the
        // manager's copies keep; order 0 fuel, 1 money, 2 repair.
        GameObject pickups = Obj("Pickups");
        Set(BonusManager, "bonusObjects", new[] { Pickup(pickups, City2017BonusItemType.Fuel), Pickup(pickups, City2017BonusItemType.Money),
            Pickup(pickups, City2017BonusItemType.Healt) });
        foreach (string popup in new[] { "100", "250", "1000", "Fuel10", "Fuel25", "Fuel50", "Healt10", "Healt25", "Healt50" })
        {
            GameObject template = Phone.transform.Find("powerUp" + popup).gameObject;
            template.AddComponent<City2017PowerUP>();
            template.SetActive(false);
        }

        Screens();

        // A taxi weighs its tonne and a half (the water's lift is an impulse); below a third of its
        // condition the body shakes and smokes; a wall smashes the rear lamp it meets.
        PlayerCar.GetComponent<Rigidbody>().mass = 1500f;
        Wire(Add<City2017CarDestroyManager>(PlayerCar, ("carBody", PlayerCar.transform.Find("Body").gameObject)));
        City2017CarLights lights = PlayerCar.GetComponent<City2017CarLights>();
        float[] lampX = { -0.8f, 0.8f, -0.55f, 0.55f, -0.3f, 0.3f };
        for (int i = 0; i < lampX.Length; i++)
        {
            GameObject lamp = Point((CarLightType)i + " Hit Box", PlayerCar, new Vector3(lampX[i], 0.6f, -2.3f)).gameObject;
            lamp.layer = LampLayer;
            Add<BoxCollider>(lamp, ("isTrigger", true), ("size", new Vector3(0.25f, 0.2f, 0.2f)));
            Add<City2017CarLight>(lamp, ("carLights", lights), ("type", (CarLightType)i));
        }
        for (int layer = 0; layer < 32; layer++)
            if (layer != WallLayer) Physics.IgnoreLayerCollision(LampLayer, layer);
        City2017CarCollider carCollider = PlayerCar.GetComponentInChildren<City2017CarCollider>();
        Set(carCollider, "emoticonPrefab", emoticon);
    }

    /// <summary>The GPS: its route (target, line, no-signal mark) and the map camera over the car.</summary>
    static void Gps()
    {
        GameObject gps = Obj("GPS"), route = Obj("GPS Route", gps), noSignal = Obj("No Signal", route);
        Add<City2017GPS>(gps);
        route.AddComponent<LineRenderer>();
        Add<City2017GPSRoute>(route, ("car", PlayerCar.transform), ("target", Obj("GPS Target", gps).transform), ("noSignal", noSignal));
        GameObject map = Obj("GPS Camera", gps);
        map.transform.position = new Vector3(0f, 100f, 0f);
        map.transform.eulerAngles = new Vector3(90f, 0f, 0f);
        map.AddComponent<Camera>();
        Add<City2017GPSCamera>(gps, ("car", PlayerCar), ("camera", map));
    }

    /// <summary>
    /// A client: a body, the destination spot (with its map pin) a few steps into the road, and the
    /// detector that notices the taxi stopping beside it. The road is on the client's -x side on
    /// both shoulders, so the detector reaches across it.
    /// </summary>
    static GameObject Client()
    {
        GameObject client = Obj("Client"), body = Obj("Body", client), spot = Obj("Spot", client), detector = Obj("Car Detector", client);
        spot.transform.localPosition = new Vector3(-3f, 0f, 0f);
        Add<City2017GPSPin>(Obj("Pin", spot), ("type", City2017GPSPin.PinType.client));
        Add<BoxCollider>(detector, ("isTrigger", true), ("center", new Vector3(-4.5f, 1.2f, 0f)), ("size", new Vector3(11f, 1.8f, 4f)));
        detector.AddComponent<City2017PassengerCarDetectior>();
        detector.layer = DetectorLayer;
        Add<City2017Passenger>(client, ("spot", spot), ("body", body));
        return client;
    }

    static Transform Pickup(GameObject parent, City2017BonusItemType type)
    {
        GameObject item = Obj(type + " Pickup", parent), icon = Obj("Icon", item), glow = Obj("Glow", item);
        var sizes = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            sizes[i] = Obj(new[] { "Mini", "Normal", "Big" }[i] + " Icon", icon);
            sizes[i].SetActive(false);
        }
        // Laid 3 above the road (its detector's scale), it reaches down to the cars.
        Add<BoxCollider>(item, ("isTrigger", true), ("size", new Vector3(2f, 6f, 2f)));
        Add<City2017BonusItem>(item, ("type", type), ("car", PlayerCar), ("phone", Phone), ("icon", icon), ("glow", glow),
            ("glowImage", Obj("Glow Image", glow)), ("miniIcon", sizes[0]), ("normalIcon", sizes[1]), ("bigIcon", sizes[2]));
        item.SetActive(false);
        return item.transform;
    }

    /// <summary>The end of a ride: the summary (on the GUI controller's blank canvas) or the fail ticket.</summary>
    static void Screens()
    {
        GameObject summary = ScreenCanvas("summaryCanvas", "Summary");
        Summary = summary.AddComponent<City2017GUISummary>();
        foreach (string text in new[] { "earnedText", "tipText", "extraText", "totalText", "mEarnedText", "mTipText", "mExtraText", "mTotalText" })
            Set(Summary, text, Add<GUICounter>(Ui(text, summary), ("format", "$0")).GetComponent<UnityEngine.UI.Text>());
        Wire(Add<City2017GUISummary>(summary, ("gameCore", GameCore), ("normalButton", Button("Summary Normal Button", summary, Summary.NormalClick)),
            ("extraButton", Button("Summary Extra Button", summary, Summary.ExtraClick))));

        GameObject ticket = Ui("Fail Ticket", GuiRoot);
        ticket.AddComponent<Canvas>();
        FailTicket = Wire(ticket.AddComponent<City2017GUIFailTicket>());

        Set(GuiController, "failTicket", FailTicket);
    }

    /// <summary>
    /// Road 2 carries straight on from Road 1 (where the traffic loop turns left), with roadworks
    /// in its other lane; a client picked up at Road 1's first detector rides to Road 2's last
    /// (the only detector 200 or more away). Behind the garage an old slipway runs under the
    /// harbour water: the taxi (no gravity) drives level over it, and a respawn there puts it on
    /// the slipway's road, in the water.
    /// </summary>
    static void RoadsRide()
    {
        RidePiece("Road 2", new Vector3(150f, -0.25f, -3.75f), 130f);
        Slipway = RidePiece("Slipway", new Vector3(-110f, -2.52f, -3.75f), 90f);

        GameObject water = Obj("Harbour Water");
        water.transform.position = new Vector3(HomePosition.x - 80f, HomePosition.y - 1f, HomePosition.z);
        GameObject waterScreen = Ui("Water Screen", GuiRoot);
        waterScreen.SetActive(false);
        Water = Wire(Add<City2017Water>(water, ("car", PlayerCar), ("waterScreen", waterScreen)));
        Water.GetComponentInChildren<AudioSource>().clip = AudioClip.Create("Splash", 22050, 1, 44100, false);

        // Roadworks in Road 2's other lane, past the loop's first curve: two barriers, then a worker.
        for (int i = 0; i < 2; i++)
        {
            GameObject barrier = Obj("Roadworks Barrier " + (i + 1));
            barrier.layer = WallLayer;
            barrier.transform.position = HomePosition + new Vector3(190f + 15f * i, 0f, 7.5f);
            Add<BoxCollider>(barrier, ("size", new Vector3(1f, 3f, 4f)));
        }
        GameObject worker = Obj("Road Worker");
        worker.transform.position = HomePosition + new Vector3(228f, -0.25f, 7.5f);
        worker.AddComponent<Animator>();
        Add<CapsuleCollider>(worker, ("isTrigger", true), ("center", new Vector3(0f, 1f, 0f)));
        GameObject ragDoll = Obj("Ragdoll", worker);
        Obj("Spine", ragDoll);
        ragDoll.SetActive(false);
        RoadWorker = Add<NPC>(worker, ("ragDoll", ragDoll));
    }

    /// <summary>
    /// A straight piece that far from the garage. Its lanes are linked to no other piece, so its
    /// detectors make no traffic cars.
    /// </summary>
    static City2017TrafficLineGenerator RidePiece(string name, Vector3 offset, float length)
    {
        City2017TrafficLineGenerator piece = StraightPiece(name, HomePosition + offset, length);
        foreach (City2017TrafficDetector detector in piece.GetComponentsInChildren<City2017TrafficDetector>()) detector.car = false;
        return piece;
    }
}
