/*
 * Runs the car shop and swaps the player's car body. ShowShop hides the game GUI, turns on the
 * shop camera and starts loadFromResourcesFolder, which loads the prefab "Car_" plus carName from
 * Resources, places it at carPositon and plays an intro spin. ShowNextCar and ShowPrevCar step
 * through carPrefabNames by index and reload the same way. ChangeCar saves purchase and selection
 * in PlayerPrefs, then rebuilds the player car from the loaded shopCar: body, door, lights,
 * exhaust, markers, tires and collider. Static methods reach the manager through INSTANCE, so
 * Start must have run before they are called.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class City2017CarManager : MonoBehaviour
{   
    /// <summary>
    /// Read by ChangeCar: when true the car goes to the fixed home spot with a short kinematic
    /// pause, otherwise to the transform given to SetCarTargetPosition.
    /// </summary>
    public static bool IsHome = true;

    /// <summary>
    /// Set in Start and used by every static method to reach the scene's manager; a second
    /// manager's Start would replace it.
    /// </summary>
    private static City2017CarManager INSTANCE;

    [SerializeField]
    private CarShopPrefab[] carPrefabNames;

    [SerializeField]
    private City2017HomeSpot homeSpot;

    [SerializeField]
    private GameObject shopCamera;

    [SerializeField]
    private GameObject shopCar;

    [SerializeField]
    private GameObject gui3d;

    [SerializeField]
    private GameObject phoneGui;

    [SerializeField]
    private GameObject hudGui;

    [SerializeField]
    private City2017GuiCarShop guiCarShop;

    /// <summary>
    /// Code name of the car being shown or loaded; the coroutine and ChangeCar build the resource
    /// path and PlayerPrefs keys from it, so it must be set before the load starts.
    /// </summary>
    private string carName = string.Empty;

    [SerializeField]
    private GameObject playerCar;

    [SerializeField]
    private GameObject playerCarBody;

    /// <summary>
    /// Current body instance under playerCarBody; ChangeCar destroys it and puts a copy of the
    /// prefab body in its place, and that copy's own City2017CarPrefab then supplies the door,
    /// lights, exhaust and markers.
    /// </summary>
    [SerializeField]
    private GameObject playerCarBodyMesh;

    [SerializeField]
    private GameObject playerCarBodyDoor;

    [SerializeField]
    private GameObject playerCarBodyLights;

    [SerializeField]
    private GameObject playerCarBodyTurbo1;

    [SerializeField]
    private GameObject playerCarBodyTurbo2;

    [SerializeField]
    private GameObject playerCarClient;

    [SerializeField]
    private GameObject playerCarClientOut;

    [SerializeField]
    private GameObject playerCarFuelPistol;

    [SerializeField]
    private GameObject playerCarBodyCollider;

    [SerializeField]
    private GameObject carPrefabGameObject;

    [SerializeField]
    private City2017TireController tireController;

    [SerializeField]
    private GameObject carColliderGameObject;

    [SerializeField]
    private Transform carPositon;

    private City2017CarPrefab carPrefab;

    [SerializeField]
    private City2017CarLights carLights;

    /// <summary>
    /// Non-null only while a visit opened by ShowShop is pending; ChangeCar takes it as the signal
    /// to record a purchase and selection, then clears it so a second ChangeCar writes nothing.
    /// </summary>
    private GameObject _carCovered;

    /// <summary>
    /// Stats of the car on display, passed to guiCarShop.Show; ChangeCar saves speed, fuel and
    /// condition when the car is newly bought.
    /// </summary>
    private float _carPrice;

    private float _carSpeed;

    private float _carFuel;

    private float _carCondition;

    /// <summary>
    /// Index into carPrefabNames of the car on display, static so the static stepping methods can
    /// change it; ShowShop sets it from GetCarId, which gives -1 for a name not in the list.
    /// </summary>
    private static int visibleCarId;

    /// <summary>
    /// Copy of carPrefabNames.Length taken in Start; it bounds the wrap-around in the stepping
    /// methods and the search in GetCarId.
    /// </summary>
    private static int visibleCarCount;

    [SerializeField]
    private  bool reset;

    void Start()
    {
        INSTANCE = this;

        if (reset)
        {
            for (int i = 0; i < carPrefabNames.Length; i++)
            {
                PlayerPrefsX.SetBool("Car_" + carPrefabNames[i].name + "_is_bought", false);
            }
        }

        // The first catalogue car is marked bought on every start, so at least one owned car
        // exists even after a reset.
        PlayerPrefsX.SetBool("Car_" + carPrefabNames[0].name + "_is_bought", true);

        // PlayerPrefs.GetString returns an empty string for a missing key, so a first run defaults
        // the player's car to catalogue entry 0.
        if (PlayerPrefs.GetString("Car_player_name") == string.Empty)
        {
            PlayerPrefs.SetString("Car_player_name", carPrefabNames[0].name);
        }

        // The shop camera stays off until ShowShop turns it on.
        shopCamera.SetActive(false);

        visibleCarCount = carPrefabNames.Length;
    }

    void Update()
    {
       
    }

    /// <summary>
    /// Coroutine that waits for the asynchronous Resources load, then instantiates the prefab under
    /// carPositon's parent at its local position and scale, hidden. With isHome the instance only
    /// feeds ChangeCar and is destroyed right after. Otherwise it becomes the display car: it grows
    /// from zero scale, spins, keeps its lens flares off for 0.6 s, and StartCarAnimation repeats
    /// every 6 s from 1 s. A missing prefab only logs a warning and leaves shopCar as it was.
    /// </summary>
    IEnumerator loadFromResourcesFolder(bool isHome = false, bool isNext = false)
    {
        //load the prefab

        ResourceRequest request = Resources.LoadAsync("Car_" + carName, typeof(GameObject));

        yield return request;
        //check if asset is not null
        if (request.asset == null)
        {
            //unable to find the resource
            Debug.LogWarning("Prefab not found");
        }
        else
        {
            Debug.Log("Prefab loaded");
            GameObject loadedCar = Instantiate(request.asset) as GameObject;

            loadedCar.transform.parent = carPositon.parent;
            loadedCar.transform.localPosition = carPositon.localPosition;
            loadedCar.transform.localScale = carPositon.localScale;
    
            loadedCar.SetActive(false);

            shopCar = loadedCar;

            if (isHome)
            {
                ChangeCar();
                // ChangeCar instantiates its own body copy and takes the door, lights and collider
                // from that copy, so the loaded instance can be removed here.
                Destroy(shopCar);
            } else
            {
                // Clears scheduled turntable steps left from the previous car so they do not act
                // on the new one.
                shopCar.transform.DOKill();
                CancelInvoke("ShowBack");
                CancelInvoke("StartCarAnimation");
                CancelInvoke("ShowStartPosition");

                // The target scale is read before the scale is zeroed below, so the car grows from
                // nothing to its placed size over 1 s after a 0.5 s delay; the 755 degree turn is
                // two full turns plus 35, ending on the heading ShowStartPosition uses.
                shopCar.transform.DOScale(new Vector3(loadedCar.transform.localScale.x, loadedCar.transform.localScale.y, loadedCar.transform.localScale.z), 1.0F).SetDelay(0.5F).SetEase(Ease.OutBack);
                shopCar.transform.DOLocalRotate(new Vector3(0F, 755F, 0F), 1.2F).SetDelay(0.5F).SetEase(Ease.OutSine);
                shopCar.transform.localScale = Vector3.zero;
                shopCar.SetActive(true);

                // Flares stay off while the car grows and are switched back on by
                // ShowCarLensFlares at 0.6 s, just after the 0.5 s tween delay.
                var lensFlares = shopCar.GetComponentsInChildren<LensFlare>();
                foreach (var lensFlare in lensFlares)
                {
                    lensFlare.enabled = false;
                }
                Invoke("ShowCarLensFlares", 0.6F);

                guiCarShop.Invoke("StartShowAnimation", 1.0F);
                // StartCarAnimation fires at 1 s and then every 6 s, and each call schedules
                // ShowStartPosition 4 s later, so the car turns back to 35 degrees at 5 s, 11 s,
                // 17 s and so on.
                InvokeRepeating("StartCarAnimation", 1.0F, 6.0F);
            }
        }
    }

    private void UnlockGui()
    {
        guiCarShop.UnlockChange();
    }

    /// <summary>
    /// Runs after a delay, so shopCar may have been destroyed in between; the Unity null check
    /// covers that case.
    /// </summary>
    private void ShowCarLensFlares()
    {
        if (!shopCar) return;
        LensFlare[] lensFlares = shopCar.GetComponentsInChildren<LensFlare>();
        foreach (var lensFlare in lensFlares)
        {
            lensFlare.enabled = true;
        }
    }

    /// <summary>
    /// Starts a shop visit: stores the covered object and stats, finds the catalogue index so
    /// stepping starts from this car, swaps the game GUI for the shop camera and loads the car in
    /// display mode.
    /// </summary>
    public void ShowShop(GameObject carCoveredGameObject, string carCodeName, float carPrice, float carSpeed, float carFuel, float carCondition)
    {
        _carCovered = carCoveredGameObject;
        _carPrice = carPrice;
        _carSpeed = carSpeed;
        _carFuel = carFuel;
        _carCondition = carCondition;
        carName = carCodeName;

        visibleCarId = GetCarId(carName);

        gui3d.SetActive(false);
        phoneGui.SetActive(false);
        hudGui.SetActive(false);

        shopCamera.SetActive(true);

        guiCarShop.Show(_carPrice, carCodeName, _carSpeed, _carFuel, _carCondition, false);

        StartCoroutine(loadFromResourcesFolder());
    }

    /// <summary>
    /// Reverses ShowShop: hides and destroys the display car, brings back the game GUI and cancels
    /// the repeating turntable and pending rotations. shopCar is used here without a null check, so
    /// it must exist.
    /// </summary>
    public void HideShop()
    {
        shopCar.SetActive(false);
        shopCamera.SetActive(false);

        gui3d.SetActive(true);
        phoneGui.SetActive(true);
        hudGui.SetActive(true);

        CancelInvoke("StartCarAnimation");

        CancelAnimation();

        Destroy(shopCar);
    }

    /// <summary>
    /// Turns the player's car into the loaded shopCar. During a pending visit it first records the
    /// choice: an unbought car is flagged bought, its speed, fuel and condition are saved, fuel and
    /// condition percent are set to 1.0, and its name becomes the saved player car. It then
    /// rebuilds the player car from the prefab and places it. shopCar must hold a loaded car with a
    /// City2017CarPrefab.
    /// </summary>
    public void ChangeCar()
    {
        if (_carCovered)
        {
            _carCovered = null;

            if (!PlayerPrefsX.GetBool("Car_" + carName + "_is_bought", false))
            {
                PlayerPrefsX.SetBool("Car_" + carName + "_is_bought", true);

                PlayerPrefs.SetFloat("Car_" + carName + "_speed", _carSpeed);
                PlayerPrefs.SetFloat("Car_" + carName + "_fuel", _carFuel);
                PlayerPrefs.SetFloat("Car_" + carName + "_condition", _carCondition);

                City2017CarSettings.SetFuelPercent(1.0F);
                City2017CarSettings.SetConditionPercent(1.0F);
            }

            PlayerPrefs.SetString("Car_player_name", carName);
        }

        carPrefabGameObject = shopCar;
        // Searches inactive children too, since the display instance may still be hidden; its
        // body, wheels and tire vectors drive the rebuild.
        carPrefab = carPrefabGameObject.GetComponentInChildren<City2017CarPrefab>(true);

        // The new mesh is a copy of the prefab's body object under playerCarBody, given the local
        // position, scale and rotation stored with it.
        Destroy(playerCarBodyMesh);
        playerCarBodyMesh = Instantiate(carPrefab.body.body, playerCarBody.transform);
        
        playerCarBodyMesh.transform.localPosition = carPrefab.body.position;
        playerCarBodyMesh.transform.localScale = carPrefab.body.scale;
        playerCarBodyMesh.transform.localEulerAngles = carPrefab.body.rotation;

        // The door comes from inside the new body copy. It is moved one level up the hierarchy,
        // its Y rotation tweened to 0 over 0.7 s, and handed to City2017TaxiDoor.
        Destroy(playerCarBodyDoor);
        playerCarBodyDoor = playerCarBodyMesh.GetComponent<City2017CarPrefab>().door.body;
        
        playerCarBodyDoor.transform.parent = playerCarBodyDoor.transform.parent.parent;
        playerCarBodyDoor.transform.DOLocalRotate(new Vector3(playerCarBodyDoor.transform.localEulerAngles.x, 0F, playerCarBodyDoor.transform.localEulerAngles.z), 0.7f);
        playerCar.GetComponent<City2017TaxiDoor>().SetDoor(playerCarBodyDoor);

        // Each light group follows one pattern: destroy the objects carLights holds, then point
        // carLights at the matching objects in the new body's City2017CarPrefabLights.
        Destroy(carLights.tailLightBrakeL_CRASH);
        Destroy(carLights.tailLightBrakeL_OFF);
        Destroy(carLights.tailLightBrakeL_ON);
        Destroy(carLights.tailLightBrakeR_CRASH);
        Destroy(carLights.tailLightBrakeR_OFF);
        Destroy(carLights.tailLightBrakeR_ON);

        carLights.tailLightBrakeL_CRASH = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().tailLights.tailLightBrakeL_CRASH;
        carLights.tailLightBrakeL_OFF = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().tailLights.tailLightBrakeL_OFF;
        carLights.tailLightBrakeL_ON = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().tailLights.tailLightBrakeL_ON;
        carLights.tailLightBrakeR_CRASH = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().tailLights.tailLightBrakeR_CRASH;
        carLights.tailLightBrakeR_OFF = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().tailLights.tailLightBrakeR_OFF;
        carLights.tailLightBrakeR_ON = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().tailLights.tailLightBrakeR_ON;

        Destroy(carLights.trunkLightRevL_CRASH);
        Destroy(carLights.trunkLightRevL_OFF);
        Destroy(carLights.trunkLightRevL_ON);
        Destroy(carLights.trunkLightRevR_CRASH);
        Destroy(carLights.trunkLightRevR_OFF);
        Destroy(carLights.trunkLightRevR_ON);

        carLights.trunkLightRevL_CRASH = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().trunkLights.trunkLightRevL_CRASH;
        carLights.trunkLightRevL_OFF = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().trunkLights.trunkLightRevL_OFF;
        carLights.trunkLightRevL_ON = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().trunkLights.trunkLightRevL_ON;
        carLights.trunkLightRevR_CRASH = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().trunkLights.trunkLightRevR_CRASH;
        carLights.trunkLightRevR_OFF = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().trunkLights.trunkLightRevR_OFF;
        carLights.trunkLightRevR_ON = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().trunkLights.trunkLightRevR_ON;

        Destroy(carLights.trunkLightBrakeL_CRASH);
        Destroy(carLights.trunkLightBrakeL_OFF);
        Destroy(carLights.trunkLightBrakeL_ON);
        Destroy(carLights.trunkLightBrakeR_CRASH);
        Destroy(carLights.trunkLightBrakeR_OFF);
        Destroy(carLights.trunkLightBrakeR_ON);

        // Trunk brake lights are optional per model; the new ones are taken only when the left
        // crash object is assigned.
        if (playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().trunkLights.trunkLightBrakeL_CRASH)
        {
            carLights.trunkLightBrakeL_CRASH = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().trunkLights.trunkLightBrakeL_CRASH;
            carLights.trunkLightBrakeL_OFF = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().trunkLights.trunkLightBrakeL_OFF;
            carLights.trunkLightBrakeL_ON = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().trunkLights.trunkLightBrakeL_ON;
            carLights.trunkLightBrakeR_CRASH = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().trunkLights.trunkLightBrakeR_CRASH;
            carLights.trunkLightBrakeR_OFF = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().trunkLights.trunkLightBrakeR_OFF;
            carLights.trunkLightBrakeR_ON = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().trunkLights.trunkLightBrakeR_ON;
        }

        Destroy(carLights.topLightOFF);
        Destroy(carLights.topLightON);
        carLights.topLightOFF = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().lights.topLightOFF;
        carLights.topLightON = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().lights.topLightON;

        Destroy(carLights.thirdLightOFF);
        Destroy(carLights.thirdLightON);
        carLights.thirdLightOFF = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().lights.thirdLightOFF;
        carLights.thirdLightON = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().lights.thirdLightON;

        // The first exhaust position is required. A second exhaust switches playerCarBodyTurbo2 on
        // and moves it there; without one it is switched off.
        playerCarBodyTurbo1.transform.position = playerCarBodyMesh.GetComponent<City2017CarPrefab>().exhaustPipe1.position;
        if(playerCarBodyMesh.GetComponent<City2017CarPrefab>().exhaustPipe2)
        {
            playerCarBodyTurbo2.active = true;
            playerCarBodyTurbo2.transform.position = playerCarBodyMesh.GetComponent<City2017CarPrefab>().exhaustPipe2.position;
        } else {
            playerCarBodyTurbo2.active = false;
        }

        // Client pickup, drop-off and fuel pistol markers move to the world positions the new body
        // defines.
        playerCarClient.transform.position = playerCarBodyMesh.GetComponent<City2017CarPrefab>().clientDoorPosition.position;
        playerCarClientOut.transform.position = playerCarBodyMesh.GetComponent<City2017CarPrefab>().clientOutDoorPosition.position;
        playerCarFuelPistol.transform.position = playerCarBodyMesh.GetComponent<City2017CarPrefab>().fuelPistolPosition.position;

        // The tire controller gets the new body as root plus the prefab's wheel local positions,
        // scales and per-tire vectors; the wheel objects inside the body copy are then destroyed.
        tireController.SetRootObject(playerCarBodyMesh);

        tireController.SetTirePosition(carPrefab.wheels.wheelFrontLeft.transform.localPosition, carPrefab.wheels.wheelFrontRight.transform.localPosition, carPrefab.wheels.wheelBackLeft.transform.localPosition, carPrefab.wheels.wheelBackright.transform.localPosition);

        tireController.SetTireScale(carPrefab.wheels.wheelFrontLeft.transform.localScale, carPrefab.wheels.wheelFrontRight.transform.localScale, carPrefab.wheels.wheelBackLeft.transform.localScale, carPrefab.wheels.wheelBackright.transform.localScale);

        tireController.SetTireVectorSpeed(carPrefab.tireFLV, carPrefab.tireFRV, carPrefab.tireBLV, carPrefab.tireBRV);

        Destroy(playerCarBodyMesh.GetComponent<City2017CarPrefab>().wheels.wheelFrontLeft);
        Destroy(playerCarBodyMesh.GetComponent<City2017CarPrefab>().wheels.wheelFrontRight);
        Destroy(playerCarBodyMesh.GetComponent<City2017CarPrefab>().wheels.wheelBackLeft);
        Destroy(playerCarBodyMesh.GetComponent<City2017CarPrefab>().wheels.wheelBackright);

        // The old collider is destroyed, and the copy's bodyCollider is moved three levels up the
        // hierarchy to become the car's collider.
        Destroy(carColliderGameObject);

        carColliderGameObject = playerCarBodyMesh.GetComponent<City2017CarPrefab>().bodyCollider;
        carColliderGameObject.transform.parent = carColliderGameObject.transform.parent.parent.parent;

        // At home the rigidbody is kinematic while the car is moved, released 0.01 s later, and
        // the camera and heading are reset at 0.2 s; elsewhere SetPosition moves it at once.
        if (IsHome)
        {
            playerCar.GetComponent<Rigidbody>().isKinematic = true;

            SetHomePosition();

            Invoke("UnlockRigidbody", 0.01F);
            Invoke("UpdateCameraPosition", 0.2F);
        } else {
            SetPosition();
        }
    }

    /// <summary>
    /// Puts the car at fixed world coordinates with a 90 degree Y heading.
    /// </summary>
    public void SetHomePosition()
    {
        playerCar.transform.position = new Vector3(-1816.3F, 22.52F, 382.6F);
        playerCar.transform.localEulerAngles = new Vector3(0F, 90F, 0F);
    }

    /// <summary>
    /// Copies the world position and rotation of the transform given to SetCarTargetPosition, which
    /// must be called first, then has City2017CameraMenager respawn.
    /// </summary>
    public void SetPosition()
    {
        playerCar.transform.position = _carTargetPosition.position;
        playerCar.transform.eulerAngles = _carTargetPosition.eulerAngles;
        City2017CameraMenager.RespawnUpdate();
    }

    private void UnlockRigidbody()
    {
        playerCar.GetComponent<Rigidbody>().isKinematic = false;
    }

    /// <summary>
    /// Runs 0.2 s after a home placement; sets the heading to 90 degrees again after the camera
    /// update, matching SetHomePosition.
    /// </summary>
    private void UpdateCameraPosition()
    {
        City2017CameraMenager.FastOutCameraUpdate();
        playerCar.transform.localEulerAngles = new Vector3(0F, 90F, 0F);
    }

    /// <summary>
    /// Applies a car by code name without a shop visit: clearing _carCovered makes ChangeCar skip
    /// the purchase and save steps, and the load runs in home mode.
    /// </summary>
    public void LoadHomeCar(string carCodeName)
    {
        _carCovered = null;

        carName = carCodeName;
        
        StartCoroutine(loadFromResourcesFolder(true));
    }

    /// <summary>
    /// ShowCar and HideCar toggle the display car's visibility without destroying it, and do
    /// nothing when no car is loaded.
    /// </summary>
    public void ShowCar()
    {
        if (shopCar)
        {
            shopCar.active = true;
        }

    }

    public void HideCar()
    {
        if (shopCar)
        {
            shopCar.active = false;
        }
    }

    /// <summary>
    /// Called every 6 s by InvokeRepeating; it only schedules the turn back to 35 degrees 4 s
    /// later.
    /// </summary>
    private void StartCarAnimation()
    {
        Invoke("ShowStartPosition", 4F);
    }

    /// <summary>
    /// Cancels pending one-shot rotations only; callers cancel the repeating StartCarAnimation on
    /// their own.
    /// </summary>
    private void CancelAnimation()
    {
        CancelInvoke("ShowBack");
        CancelInvoke("ShowStartPosition");
    }

    /// <summary>
    /// ShowBack, ShowDoor and ShowStartPosition each tween the display car to a fixed local Y angle
    /// (145, -180 and 35 degrees) in 0.5 s, and do nothing once it is destroyed.
    /// </summary>
    private void ShowBack()
    {
        if (shopCar)
        {
            shopCar.transform.DOLocalRotate(new Vector3(0F, 145F, 0F), 0.5F).SetEase(Ease.InSine);
        }
    }

    private void ShowDoor()
    {
        if (shopCar)
        {
            shopCar.transform.DOLocalRotate(new Vector3(0F, -180F, 0F), 0.5F).SetEase(Ease.InSine);
        }
    }

    private void ShowStartPosition()
    {
        if (shopCar)
        {
            shopCar.transform.DOLocalRotate(new Vector3(0F, 35F, 0F), 0.5F).SetEase(Ease.InSine);
        }
    }

    /// <summary>
    /// Opens and then closes the display car's door through its City2017TaxiDoor, passing the
    /// values 1.0 and 3.0 on to that component.
    /// </summary>
    private void OpenDoor()
    {
        if (shopCar)
        {
            GameObject door = shopCar.GetComponentInChildren<City2017CarPrefab>().door.body;

            shopCar.GetComponentInChildren<City2017TaxiDoor>().Open(1.0F);
            shopCar.GetComponentInChildren<City2017TaxiDoor>().Close(3.0F);
        }
    }

    /// <summary>
    /// Indexes the catalogue directly; an id outside 0 to count minus 1 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static CarShopPrefab GetCarDataById(int id)
    {
        return INSTANCE.carPrefabNames[id];
    }

    public static int GetCarsCount()
    {
        return INSTANCE.carPrefabNames.Length;
    }

    /// <summary>
    /// Steps forward and wraps: with 5 cars, id 4 becomes 5, equals the count and resets to 0.
    /// ShowCar then destroys the current display car and loads this one.
    /// </summary>
    public static void ShowNextCar()
    {
        visibleCarId++;
        if (visibleCarId == visibleCarCount)
        {
            visibleCarId = 0;
        }

        CarShopPrefab car = GetCarDataById(visibleCarId);
        
        INSTANCE.ShowCar(car.name, car.price, car.speed, car.fuel, car.condition);
    }
    
    /// <summary>
    /// Steps back and wraps: with 5 cars, id 0 becomes -1 and is set to 4.
    /// </summary>
    public static void ShowPrevCar()
    {
        visibleCarId--;
        if (visibleCarId < 0)
        {
            visibleCarId = visibleCarCount - 1;
        }

        CarShopPrefab car = GetCarDataById(visibleCarId);
        
        INSTANCE.ShowCar(car.name, car.price, car.speed, car.fuel, car.condition);
    }
    
    /// <summary>
    /// Static access to GetCarId through INSTANCE.
    /// </summary>
    public static int GetCarIdp(string name)
    {
        return INSTANCE.GetCarId(name);
    }

    /// <summary>
    /// Linear search over the first visibleCarCount entries; returns the first index whose name
    /// matches, or -1 when none does.
    /// </summary>
    public int GetCarId(string name)
    {
        for (int i = 0; i < visibleCarCount; i++)
        {
            if (carPrefabNames[i].name == name)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Used when stepping through the catalogue: destroys the current display car, stores the new
    /// stats, refreshes the GUI with a last argument of true where ShowShop passes false, and
    /// starts a new display load. _carCovered stays as ShowShop set it.
    /// </summary>
    private void ShowCar(string carCodeName, float carPrice, float carSpeed, float carFuel, float carCondition)
    {
        if (shopCar)
        {
            Destroy(shopCar);
        }

        _carPrice = carPrice;
        _carSpeed = carSpeed;
        _carFuel = carFuel;
        _carCondition = carCondition;
        carName = carCodeName;

        guiCarShop.Show(_carPrice, carCodeName, _carSpeed, _carFuel, _carCondition, true);

        StartCoroutine(loadFromResourcesFolder(false, true));
    }

    /// <summary>
    /// Kills the turntable tweens, which target the car's transform.
    /// </summary>
    public static void KillAnimation()
    {
        // Stopping the repeating StartCarAnimation prevents new return steps, but a
        // ShowStartPosition that is already scheduled can still fire. shopCar must exist here.
        DOTween.Kill(INSTANCE.shopCar.transform);
        INSTANCE.CancelInvoke("StartCarAnimation");
    }

    /// <summary>
    /// Placement used by SetPosition when IsHome is false; it is null until SetCarTargetPosition is
    /// called.
    /// </summary>
    private Transform _carTargetPosition;
    public void SetCarTargetPosition(Transform carTargetPosition)
    {
        _carTargetPosition = carTargetPosition;
    }
		
}
