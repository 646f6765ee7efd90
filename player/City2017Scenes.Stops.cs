// The taxi game's stops around the ride. In the city scene: the fuel, assistance and service
// screens (on the GUI controller's canvases), the car shop with its no-money, oops and special
// screens, the corner promo banner and ad bonus on the HUD, and the debug tools. In the roads
// scene, along Road 1 in the car's lane ahead of the garage: a fuel pump 35 units out, a garage at
// 80 and a covered car at 120 beside the lane (its trigger takes any collider, so the lane's
// traffic must not reach it); the home spot faces the road.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Host;

public static partial class City2017Scenes
{
    public static City2017GUIFuel FuelScreen;
    public static City2017GUIAssistance AssistanceScreen;
    public static City2017GUIService ServiceScreen;
    public static City2017GuiCarShop CarShop;

    /// <summary>Distances of the spots from the garage along the car's lane.</summary>
    public const float PumpDistance = 35f, GarageDistance = 80f, CoveredCarDistance = 120f;

    static void Stops()
    {
        FuelScreenUi();
        AssistanceScreenUi();
        ServiceScreenUi();
        ShopScreens();
        CornerAds();
        DebugTools();
    }

    static void RoadsStops()
    {
        HomeSpot.transform.eulerAngles = HomeRotation;
        GameObject gpsCamera = FindAny("Camera Outside");
        PumpSpot(gpsCamera);
        GarageSpot(gpsCamera);
        CoveredCarSpot(gpsCamera);
    }

    /// <summary>A press-and-hold control: the scene's EventTrigger with PointerDown and PointerUp entries.</summary>
    public sealed class HoldButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public UnityAction down, up;

        public void OnPointerDown(PointerEventData eventData) { if (isActiveAndEnabled) down(); }

        public void OnPointerUp(PointerEventData eventData) { if (isActiveAndEnabled) up(); }
    }

    /// <summary>The GUI controller's blank canvas of that field, renamed for the player's commands.</summary>
    static GameObject ScreenCanvas(string field, string name)
    {
        GameObject go = GuiController.transform.Find(field).gameObject;
        go.name = name;
        return go;
    }

    /// <summary>A panel that slides in (GUIMove), as the screens' centre and bonus panels do.</summary>
    static GameObject Sliding(string name, GameObject parent)
    {
        GameObject go = Ui(name, parent);
        go.AddComponent<GUIMove>();
        return go;
    }

    /// <summary>Three places (ones first) of ten figures each, one of them shown.</summary>
    static City2017HUDDigitDisplay Digits(string name, GameObject parent)
    {
        GameObject display = Ui(name, parent);
        var places = new City2017HUDDigit[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject place = Obj(name + " " + i, display);
            var figures = new GameObject[10];
            for (int d = 0; d < 10; d++) figures[d] = Obj(d.ToString(), place);
            places[i] = Add<City2017HUDDigit>(place, ("digits", figures));
        }
        return Add<City2017HUDDigitDisplay>(display, ("digits", places));
    }

    static Text Label(string name, GameObject parent) { return Ui(name, parent).GetComponent<Text>(); }

    /// <summary>
    /// The pump screen: hold the handle to pump, then Pay opens the bill (pay or watch an ad);
    /// Exit leaves before pumping.
    /// </summary>
    static void FuelScreenUi()
    {
        GameObject screen = ScreenCanvas("fuelCanvas", "Fuel Screen"), panel = Ui("Fuel Panel", screen);
        GameObject center = Sliding("Fuel Bill", screen), right = Sliding("Fuel Bonus", screen);
        FuelScreen = Add<City2017GUIFuel>(screen);
        var handle = Ui("Fuel Pump Handle", panel).AddComponent<HoldButton>();
        handle.down = FuelScreen.StartFuel;
        handle.up = FuelScreen.StopFuel;
        Wire(Add<City2017GUIFuel>(screen, ("panel", panel), ("centerPanel", center), ("rightPanel", right),
            ("panelPayButton", Button("Fuel Panel Pay Button", panel, FuelScreen.PayClick)),
            ("panelExitButton", Button("Fuel Panel Exit Button", panel, FuelScreen.ExitClick)),
            ("payButton", Button("Fuel Pay Button", center, FuelScreen.ClickPay)), ("priceText", Label("Fuel Price", center)),
            ("playAdButton", Button("Fuel Ad Button", right, FuelScreen.ExtraClick)),
            ("fuelDisplay", Digits("Fuel Units", panel)), ("moneyDisplay", Digits("Fuel Bill Display", panel)),
            ("fuelPriceDisplay", Digits("Fuel Unit Price", panel))));
    }

    static void AssistanceScreenUi()
    {
        GameObject screen = ScreenCanvas("assistanceCanvas", "Assistance Screen");
        GameObject center = Sliding("Assistance Bill", screen), right = Sliding("Assistance Bonus", screen);
        AssistanceScreen = Add<City2017GUIAssistance>(screen);
        Wire(Add<City2017GUIAssistance>(screen, ("centerPanel", center), ("rightPanel", right),
            ("captionText", Label("Assistance Caption", screen)), ("priceText", Label("Assistance Price", center)),
            ("payButton", Button("Assistance Pay Button", center, AssistanceScreen.ClickPay)),
            ("playAdButton", Button("Assistance Ad Button", right, AssistanceScreen.ExtraClick))));
    }

    static void ServiceScreenUi()
    {
        GameObject screen = ScreenCanvas("serviceCanvas", "Service Screen");
        GameObject center = Sliding("Service Bill", screen), right = Sliding("Service Bonus", screen);
        ServiceScreen = Add<City2017GUIService>(screen);
        Wire(Add<City2017GUIService>(screen, ("centerPanel", center), ("rightPanel", right), ("priceText", Label("Service Price", center)),
            ("payButton", Button("Service Pay Button", center, ServiceScreen.PayClick)),
            ("playAdButton", Button("Service Ad Button", right, ServiceScreen.ExtraClick)),
            ("closeButton", Button("Service Exit Button", screen, ServiceScreen.ExitClick))));
    }

    /// <summary>
    /// The car shop and its popups, each a screen of its own under the GUI (each hides itself at
    /// start, so none may sit under another that does).
    /// </summary>
    static void ShopScreens()
    {
        GameObject shop = Ui("Car Shop", GuiRoot), oops = Ui("Oops", GuiRoot), special = Ui("Car Shop Special", GuiRoot);
        GameObject noMoney = Ui("Car No Money", GuiRoot);
        var opps = Add<City2017GuiCarShopOpps>(oops);
        Button("Oops OK Button", oops, opps.Close);
        var offer = Add<City2017GuiCarShopSpecial>(special);
        Wire(Add<City2017GuiCarShopSpecial>(special, ("priceLabel", Ui("Special Price", special))));
        Button("Special Ad Button", special, offer.ShowAd);
        Button("Special Close Button", special, offer.Close);
        var lacking = Add<City2017GuiCarNoMoney>(noMoney, ("carManager", CarManager), ("oppsScreen", opps), ("specialScreen", offer));

        CarShop = Add<City2017GuiCarShop>(shop);
        GameObject buy = Button("Shop Buy Button", shop, CarShop.NormalPriceButtonPress);
        GameObject buyMini = Button("Shop Buy Mini Button", shop, CarShop.NormalPriceAdButtonPress);
        GameObject buyAd = Button("Shop Buy Ad Button", shop, CarShop.HalfNormalPriceAdButtonPress);
        Wire(Add<City2017GuiCarShop>(shop, ("carManager", CarManager), ("car", CarControl),
            ("screens", new City2017GuiCarShop.CarShopScreens { noMoneyScreen = lacking, oppsScreen = opps, specialScreen = offer }),
            ("walletLabel", Ui("Shop Wallet", shop)), ("captionLabel", Ui("Shop Caption", shop)),
            ("selectButton", Button("Shop Select Button", shop, CarShop.SelectButtonPress)),
            ("nextButton", Button("Shop Next Button", shop, CarShop.ShowNextCar)),
            ("prevButton", Button("Shop Prev Button", shop, CarShop.ShowPrevCar)),
            ("buyButton", buy), ("buyButtonMini", buyMini), ("buyButtonAd", buyAd), ("buyButtonCaption", buy.GetComponent<Text>()),
            ("buyButtonMiniCaption", buyMini.GetComponent<Text>()), ("buyButtonAdCaption", buyAd.GetComponent<Text>()),
            ("speedBar", StatBar("Shop Speed Bar", shop)), ("fuelBar", StatBar("Shop Fuel Bar", shop)), ("healtBar", StatBar("Shop Condition Bar", shop)),
            ("closeButton", Button("Shop Close Button", shop, CarShop.CloseScreen)), ("loader", Ui("Shop Loader", shop))));
        Set(CarManager, "guiCarShop", CarShop);
    }

    /// <summary>
    /// The corner promo banner and the corner ad bonus take turns on the HUD's bonus corner
    /// (both pause while the HUD is hidden).
    /// </summary>
    static void CornerAds()
    {
        GameObject corner = Hud.transform.Find("bonus").gameObject, bannerGo = Ui("Corner Banner", corner), bonusGo = Ui("Corner Bonus", corner);
        var cornerBonus = Add<City2017AdsCornerBonus>(corner);
        var banner = Add<City2017AdsCornerBanner>(bannerGo);
        Set(banner, "bannerButtonImage", Button("Corner Banner Button", bannerGo, banner.GoToGooglePlay).GetComponent<Image>());
        var bonus = Wire(Add<City2017GUIBonus>(bonusGo, ("cornerBonus", cornerBonus),
            ("bonusButtonImage", Button("Corner Bonus Button", bonusGo, cornerBonus.ShowBonusAds).GetComponent<Image>()),
            ("icons", new[] { BlankSprite("Health Icon"), BlankSprite("Fuel Icon"), BlankSprite("Cash Icon") })));
        Add<City2017AdsCornerBonus>(corner, ("bonus", bonus), ("banner", banner));
    }

    /// <summary>
    /// The developer's tools: keypad screens (City2017GUITest), fuel/condition/money keys
    /// (City2017Debug), the money buttons, the bought-cars reset and the ad buttons.
    /// </summary>
    static void DebugTools()
    {
        GameObject tools = Obj("Debug Tools");
        Add<City2017GUITest>(tools, ("guiController", GuiController));
        Add<City2017Debug>(tools);
        var cars = Add<City2017CoveredCarsManager>(tools, ("carsName", System.Array.ConvertAll(Cars, c => c.name)));
        GameObject money = Ui("Money Control", GuiRoot), buttons = Ui("Money Buttons", money);
        var control = Add<City2017GUIMoneyControll>(money, ("buttons", buttons));
        Button("Money Control Button", money, control.ShowHideButtons);
        Button("Add Money Button", buttons, () => control.AddMoney(1000f));
        Button("Spend Money Button", buttons, () => control.SpendMoney(1000f));
        Button("Reset Money Button", buttons, control.ResetMoney);
        Button("Reset Cars Button", buttons, cars.ResetCars);
        var ads = AdManager.GetComponent<City2017ADS>();
        GameObject adDebug = Ui("Ad Debug", GuiRoot);
        adDebug.AddComponent<City2017AdDebugger>();
        Button("Debug Ad Button", adDebug, () => ads.DebugShowFullScreenAd("Debug"));
        Button("Debug Rewarded Ad Button", adDebug, () => ads.DebugShowFullScreenRewardedAd("Debug"));
    }

    /// <summary>A point of the car's lane, that far out from the garage (and to its left).</summary>
    static Vector3 Lane(float distance, float left = 0f) { return HomePosition + new Vector3(distance, 0f, left); }

    /// <summary>A spot facing along the lane, under the map spots (City2017Spots shows and hides them).</summary>
    static GameObject SpotObject(string name, Vector3 position)
    {
        GameObject go = Obj(name, Spots.gameObject);
        go.transform.position = position;
        go.transform.eulerAngles = HomeRotation;
        return go;
    }

    /// <summary>The trigger under a spot that sends CarOnSpot up once the taxi has stopped in it.</summary>
    static GameObject Detector(GameObject spot)
    {
        GameObject go = Obj("Detector", spot);
        Add<BoxCollider>(go, ("isTrigger", true), ("size", new Vector3(6f, 3f, 6f)));
        go.AddComponent<City2017PassengerCarDetectior>();
        go.layer = DetectorLayer;
        return go;
    }

    static GameObject Pin(string name, GameObject parent, City2017GPSPin.PinType type, GameObject gpsCamera)
    {
        GameObject go = Obj(name, parent);
        Add<City2017GPSPin>(go, ("type", type), ("cameraObject", gpsCamera));
        return go;
    }

    /// <summary>
    /// The pump: its spot and detector in the lane, the hose from the pump to the taxi's fuel
    /// pistol (the pistol the car manager places on each car model).
    /// </summary>
    static void PumpSpot(GameObject gpsCamera)
    {
        GameObject pump = SpotObject("Fuel Pump", Lane(PumpDistance)), spot = Obj("Pump Spot", pump), sound = Obj("Pump Sound", pump);
        Detector(spot);
        sound.SetActive(false);
        GameObject pistol = PlayerCar.transform.Find("Fuel Pistol").gameObject;
        pistol.SetActive(false);
        var hose = Add<LineRenderer>(Obj("Hose", pump), ("enabled", false));
        Add<City2017FuelPump>(pump, ("car", PlayerCar), ("spot", spot), ("fuelPistol", pistol), ("pompSound", sound),
            ("fuelLineStartPoint", Point("Hose Start", pump, new Vector3(-3f, 1f, 0f)).gameObject), ("fuelLineMetaPoint", pistol), ("lineRenderer", hose));
        Pin("Pump Pin", pump, City2017GPSPin.PinType.gasStation, gpsCamera);
    }

    /// <summary>
    /// The garage: the spot inside, the door, where the outside camera goes while the car is in,
    /// and the exit just out of the door (still within the detector's reach, so the detector sees
    /// the car leave and re-arms).
    /// </summary>
    static void GarageSpot(GameObject gpsCamera)
    {
        GameObject garage = SpotObject("Garage", Lane(GarageDistance)), spot = Obj("Garage Spot", garage);
        Detector(spot);
        GameObject stand = Obj("Workshop Stand", garage);
        Add<City2017WorkshopStand>(stand, ("screw", Obj("Screw", stand)), ("left", new Vector3(0f, 0f, -30f)), ("right", new Vector3(0f, 0f, 30f)));
        Add<City2017Service>(garage, ("car", PlayerCar), ("spot", spot), ("sound", Obj("Garage Sound", garage)),
            ("door", Obj("Garage Door", garage)), ("carExitTarget", Point("Garage Exit", garage, new Vector3(0f, 0f, 7f))),
            ("cameraOutTarget", Point("Garage Camera Target", garage, new Vector3(0f, 1f, 0f))),
            ("cameraOutPosition", Point("Garage Camera Position", garage, new Vector3(4f, 5f, -7f))),
            ("cameraOutTargetObject", Point("Camera Target Proxy", garage, Vector3.zero)),
            ("cameraOutPositionObject", Point("Camera Position Proxy", garage, Vector3.zero)));
        Pin("Garage Pin", garage, City2017GPSPin.PinType.mechanicStation, gpsCamera);
    }

    /// <summary>
    /// A covered car on the left of the lane: its trigger reaches over the lane, so the taxi meets
    /// it in passing; the bought car is put on the stand in the lane beside it.
    /// </summary>
    static void CoveredCarSpot(GameObject gpsCamera)
    {
        CarShopPrefab car = Cars[1];
        GameObject covered = SpotObject("Covered Car", Lane(CoveredCarDistance, 6f));
        Add<BoxCollider>(covered, ("isTrigger", true), ("center", new Vector3(3f, 0f, 0f)), ("size", new Vector3(10f, 3f, 8f)));
        Add<City2017CarCovered>(covered, ("carCodeName", car.name), ("price", car.price), ("carSpeed", car.speed),
            ("carFuel", car.fuel), ("carCondition", car.condition), ("carTransform", Point("Covered Car Stand", covered, new Vector3(6f, 0f, 0f))),
            ("pin", Pin("Shop Pin", covered, City2017GPSPin.PinType.shop, gpsCamera)), ("car", CarControl), ("carManager", CarManager));
    }
}
