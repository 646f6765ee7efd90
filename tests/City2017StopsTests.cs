/*
 * Drives the stops around the ride in the player's city scene. These are the pump, the assistance
 * menu, the garage, the covered car shop, the car select, the pause screen, the ads and the corner
 * promo, plus the debug keys. The taxi is driven along Road 1 with HoldAsTyped pedal holds, each
 * followed by a brake to a stop, so a stop is reached by holding a pedal for a set time rather
 * than by distance. Key taps a debug key, and Field reads a private field by reflection, here the
 * sound manager's mixer. Wallet, fuel and remote settings are set before the action they affect.
 * The last tests check the pump and repair bills directly.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

/// <summary>
/// The taxi game's stops around the ride (C12-C16, C20, C23, C24) through the player's city
/// scene: the taxi is driven from the garage along Road 1 with the HUD's pedals, as typed in the
/// player; then the rules the stops rest on.
/// </summary>
public class City2017StopsTests : City2017World
{

    static T Field<T>(object target, string name)
    {
        // GetField returns null for a name that does not match, so this cast then throws. Only
        // instance fields that are not public are found.
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    static void Key(KeyCode key)
    {
        // The key is held for one frame and then released over a second frame, so a pressed and a
        // released edge are each seen once.
        Input.SetKey(key, true);
        Engine.Frame();
        Input.SetKey(key, false);
        Engine.Frame();
    }

    /// <summary>Gas (or reverse) for a while, then the brake until the taxi stands.</summary>
    static void Drive(float seconds, string pedal = "Gas Button")
    {
        HoldAsTyped(pedal, seconds);
        // Three seconds of brake is taken as enough to bring the car to a standstill from these
        // holds.
        HoldAsTyped("Brake Button", 3f);
    }

    [Fact]
    public void ThePumpSpotCallsOnlyWhenTheCarHasStoppedOnIt()
    {
        ToRoad();
        // Five seconds of gas overshoots the pump, so the car stops between it and the garage.
        // There the fuel screen must stay shut.
        Drive(5f);
        Assert.InRange(Along, City2017Scenes.PumpDistance + 10f, City2017Scenes.GarageDistance - 10f);
        Assert.False(Active("Fuel Screen"));
        // Backing up for 3.5 s stops within 8 m of the pump, and that opens the panel.
        Drive(3.5f, "Back Button");
        Assert.InRange(Along, City2017Scenes.PumpDistance - 8f, City2017Scenes.PumpDistance + 8f);
        Assert.True(Active("Fuel Screen/Fuel Panel"));
    }

    [Fact]
    public void AtThePumpTheHeldHandleFillsTheTankAndPayingBillsTheUnitsThenTheCarDrivesOn()
    {
        PlayerPrefs.SetFloat("FUEL_", 40f);
        ToRoad();
        // Four seconds of gas stops the car on the pump. The engine is switched off while the
        // panel is up.
        Drive(4f);
        Assert.True(Active("Fuel Screen/Fuel Panel"));
        Assert.False(Active("HUD"));
        Assert.Equal(CarEngineStatus.Off, City2017CarSettings.GetEngineStatus());
        float start = City2017CarSettings.GetFuel();
        HoldAsTyped("Fuel Pump Handle", 2f);
        float pumped = City2017CarSettings.GetFuel();
        // Only whole units are billed. The added 0.001 stops a float such as 11.9999 from
        // truncating to 11.
        int units = (int)(pumped - start + 0.001f);
        Click("Fuel Panel Pay Button");
        // At the default fuel price, each unit costs 5.
        Assert.Equal("-$" + units * 5, Text("Fuel Bill/Fuel Price"));
        Engine.Run(2f);
        float wallet = Wallet;
        Click("Fuel Pay Button");
        Assert.Equal(wallet - units * 5, Wallet);
        // The pumped level is saved to PlayerPrefs when the bill is paid.
        Assert.Equal(pumped, PlayerPrefs.GetFloat("FUEL_"));
        Assert.False(Active("Fuel Screen"));
        Assert.True(Active("HUD"));
        Assert.Equal(CarEngineStatus.On, City2017CarSettings.GetEngineStatus());
        float at = Along;
        // The engine is back on and the car pulls away without reopening the pump screen.
        Drive(1f);
        Assert.True(Along > at + 1f);
        Assert.False(Active("Fuel Screen"));
    }

    [Fact]
    public void OutOfFuelOrBrokenTheAssistanceMenuOpensOnceStoppedAndFixesTheCarForPayOrAnAd()
    {
        ToRoad();
        Drive(2.5f);
        // The P debug key empties the tank while the car is standing.
        Key(KeyCode.P);
        Assert.Equal(CarStatus.NoFuel, City2017CarSettings.GetCarStatus());
        Engine.Run(2f);
        Assert.Equal("Refuel your car", Text("Assistance Caption"));
        float wallet = Wallet;
        Click("Assistance Pay Button");
        // Paying 1,000 fills the tank.
        Assert.Equal(wallet - 1000f, Wallet);
        Assert.Equal(CarStatus.Run, City2017CarSettings.GetCarStatus());
        Assert.InRange(City2017CarSettings.FuelPercent(), 0.99f, 1f);
        Assert.True(Active("HUD") && !Active("Assistance Screen"));

        // The L debug key breaks the car. After the ad, the car is repaired and the wallet stays
        // as it was after the first payment.
        Key(KeyCode.L);
        Engine.Run(0.5f);
        Assert.Equal("Repair your car", Text("Assistance Caption"));
        Click("Assistance Ad Button");
        Engine.Run(0.1f);
        Assert.Equal(wallet - 1000f, Wallet);
        Assert.Equal(1f, City2017CarSettings.ConditionPercent());
        Assert.Equal(CarEngineStatus.On, City2017CarSettings.GetEngineStatus());
        Assert.True(Active("HUD") && !Active("Assistance Screen"));
    }

    [Fact]
    public void TheGarageBillsTheMissingConditionRepairsAndPutsTheCarOutAtTheExitInItsCamera()
    {
        ToRoad();
        // K sets the condition to 5 %, so the garage bills 95 missing points at 5 each, which is
        // 475.
        Key(KeyCode.K);
        // The camera is switched inside before entering, to show the garage keeps that choice.
        Click("Camera Button");
        Drive(6f);
        Assert.False(Active("HUD"));
        Engine.Run(2.5f);
        Assert.Equal("-$475", Text("Service Bill/Service Price"));
        float wallet = Wallet;
        Click("Service Pay Button");
        Engine.Run(2.5f);
        Assert.Equal(wallet - 475f, Wallet);
        Assert.Equal(1f, City2017CarSettings.ConditionPercent());
        // Precision 2 compares rounded to two decimals, so the car must come out exactly 7 past
        // the garage.
        Assert.Equal(City2017Scenes.GarageDistance + 7f, Along, 2);
        Assert.True(Active("HUD") && !Active("Service Screen"));
        Assert.True(City2017CameraMenager.CameraInside());
        Drive(1f);
        Assert.True(Along > City2017Scenes.GarageDistance + 8f);
    }

    /// <summary>Gas past the pump and the garage, then the brake in the covered car's reach.</summary>
    static void ToCoveredCar()
    {
        ToRoad();
        Drive(7.5f);
        // This extra wait lets the shop open once the car has stopped at the covered car.
        Engine.Run(3.5f);
    }

    static AudioMixer CityMixer { get { return Field<AudioMixer>(UnityEngine.Object.FindObjectOfType<City2017SoundManager>(), "cityMixer"); } }

    [Fact]
    public void TheCoveredCarShopSellsAtFullPriceSavesTheCarAndSwapsItOntoTheTaxi()
    {
        PlayerPrefs.SetFloat("Wallet_", 6000f);
        ToCoveredCar();
        Assert.True(Active("Car Shop"));
        Assert.Equal(CarStatus.Pause, City2017CarSettings.GetCarStatus());
        // While the shop is open the car is paused and the city mixer's "vol" is set to −80, which
        // is muted.
        Assert.True(CityMixer.GetFloat("vol", out float muted) && muted == -80f);
        // The shop opens on the spot's own car.
        Engine.Run(3f);
        // After 3 s the shop shows the covered spot's own car at its full price of 5,000.
        Assert.Equal("买 - 5,000", Text("Shop Buy Mini Button"));
        float wallet = Wallet;
        Click("Shop Buy Mini Button");
        Engine.Frame();
        Assert.Equal(wallet - 5000f, Wallet);
        // A purchase records the car as bought and as the player's current car, then swaps its
        // body onto the taxi.
        Assert.True(PlayerPrefsX.GetBool("Car_Yellow_Cab_is_bought", false));
        Assert.Equal("Yellow_Cab", PlayerPrefs.GetString("Car_player_name"));
        Assert.NotNull(GameObject.Find("Player Car/Body/Yellow_Cab Body(Clone)"));
        Assert.False(Active("Car Shop"));
        Assert.Equal(CarStatus.Run, City2017CarSettings.GetCarStatus());
        // Closing the shop restores the mixer: "vol" to 1 and "MasterVolume" to 4.
        Assert.True(CityMixer.GetFloat("vol", out float back) && back == 1f);
        Assert.True(CityMixer.GetFloat("MasterVolume", out float master) && master == 4f);
        Drive(1f);
        Assert.True(Along > City2017Scenes.CoveredCarDistance + 1f);
    }

    [Fact]
    public void TheShopPagesWrappingAndLockedAWhileThenSellsAtTheDiscountAfterAnAd()
    {
        PlayerPrefs.SetFloat("Wallet_", 3000f);
        ToCoveredCar();
        Assert.Equal("买一辆车", Text("Shop Caption"));
        // These page presses come straight after opening. The caption only changes to the choose
        // text after 2 s.
        Click("Shop Prev Button");
        Click("Shop Next Button");
        Engine.Run(2f);
        Assert.Equal("选择一辆车", Text("Shop Caption"));
        // Each page press is followed by 2 s, so the next press is taken. Going back from the
        // shop's first page shows the 15,000 car.
        Click("Shop Prev Button");
        Engine.Run(2f);
        Assert.Equal("买 - 15,000", Text("Shop Buy Button"));
        Click("Shop Next Button");
        Engine.Run(2f);
        Click("Shop Next Button");
        Engine.Run(2f);
        // Two pages on, the ad button sells the covered car at 2,500, half its 5,000 price.
        Assert.Equal("买 - 2,500", Text("Shop Buy Ad Button"));
        float wallet = Wallet;
        Click("Shop Buy Ad Button");
        Engine.Frame();
        Assert.Equal(wallet - 2500f, Wallet);
        Assert.True(PlayerPrefsX.GetBool("Car_Yellow_Cab_is_bought", false));
        // The bought car's speed setting is saved as well.
        Assert.Equal(3f, PlayerPrefs.GetFloat("Car_Yellow_Cab_speed"));
        Assert.False(Active("Car Shop"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AShortWalletGetsTheOopsPopupThenTheBonusOfferOnlyWhenAnAdCanPlay(bool adsFill)
    {
        // This sets whether the ad plugin stub can fill an ad, which decides whether the bonus
        // offer appears.
        FyberPlugin.Fyber.Fill = adsFill;
        ToCoveredCar();
        Click("Shop Next Button");
        Engine.Run(2f);
        float wallet = Wallet;
        // The wallet is not set in this test, so the 15,000 car is out of reach and the button
        // opens the Oops popup.
        Click("Shop Buy Button");
        Assert.True(Active("Oops"));
        Click("Oops OK Button");
        Assert.Equal(adsFill, Active("Car Shop Special"));
        if (adsFill)
        {
            Assert.Equal("GET $2,000", Text("Special Price"));
            Click("Special Ad Button");
            Engine.Frame();
        }
        Assert.False(Active("Car No Money"));
        // Only the ad offer changes the wallet, adding 2,000. The car stays unbought and the shop
        // stays open.
        Assert.Equal(wallet + (adsFill ? 2000f : 0f), Wallet);
        Assert.Equal("$ " + Wallet.ToString("#,###0"), Text("Shop Wallet"));
        Assert.False(PlayerPrefsX.GetBool("Car_Yellow_Cab_is_bought", false));
        Assert.True(Active("Car Shop"));
    }

    [Fact]
    public void BackAtTheHomeSpotTheCarSelectShowsTheCarsBoughtSinceStart()
    {
        ToRoad();
        Drive(2.5f);
        Assert.False(Active("Car Select"));
        // The car is marked bought while the taxi is away, so the car select on return offers it
        // through the next button.
        PlayerPrefsX.SetBool("Car_Sport_Cab_is_bought", true);
        Drive(3f, "Back Button");
        Assert.True(Active("Car Select") && Active("Next Car Button"));
        Assert.False(Active("HUD"));
        // While selecting, the body is kinematic, so the car cannot move.
        Assert.True(City2017Scenes.PlayerCar.GetComponent<Rigidbody>().isKinematic);
        Click("Next Car Button");
        Engine.Frame();
        Assert.NotNull(GameObject.Find("Player Car/Body/Sport_Cab Body(Clone)"));
        Click("Start Engine Button");
        // The name is saved and the HUD returns within 4.5 s of starting the engine.
        Engine.Run(4.5f);
        Assert.Equal("Sport_Cab", PlayerPrefs.GetString("Car_player_name"));
        Assert.True(Active("HUD") && !Active("Car Select"));
        // Driving out again does not reopen the select screen.
        Drive(2.5f);
        Assert.False(Active("Car Select"));
    }

    [Fact]
    public void ThePauseScreenShowsTheWalletOverTheRoadAndResumes()
    {
        ToRoad();
        Click("Pause Button");
        Assert.True(Active("Pause"));
        // With no wallet set, the scene starts at 1,100.
        Assert.Equal("$ 1,100", Text("Pause/walletLabel"));
        Click("Resume Button");
        Assert.False(Active("Pause"));
        Assert.True(Logged("Screen - Pause - Show") && Logged("Screen - Pause - Hide"));
    }

    [Fact]
    public void AggressiveInterstitialsComeByTimeOrTicksOnlyWhileTheCarDrivesFree()
    {
        ToRoad();
        // Ad timings are set after the scene starts: a time ad every 30 s, and at least 20 s
        // before another.
        City2017RemoteSettings.AggressiveAdTime = 30f;
        City2017RemoteSettings.AggressiveAdMinTime = 20f;
        Drive(4f);
        // Standing 30 s at the pump shows no ad, because time ads only come while the car drives
        // free.
        Engine.Run(30f);
        Assert.False(Logged("ShowFullScreenAd - Aggressive"));
        HoldAsTyped("Fuel Pump Handle", 0.1f);
        Click("Fuel Panel Pay Button");
        Engine.Run(2f);
        Click("Fuel Pay Button");
        Engine.Frame();
        // Paying at the pump resets the ad manager, and the overdue time ad shows at once.
        Assert.True(Logged("City2017AdManager Reset") && Logged("ShowFullScreenAd - AggressiveAd Time"));
        Engine.Run(19f);
        City2017AdManager.TickCounter("Fuel");
        City2017AdManager.TickCounter("Service");
        Engine.Run(0.5f);
        // Ticks at 19.5 s after that ad are still inside the 20 s minimum, so no ad. The same
        // ticks at 20.5 s bring one.
        Assert.False(Logged("ShowFullScreenAd - AggressiveAd Tick"));
        Engine.Run(1f);
        City2017AdManager.TickCounter("Fuel");
        City2017AdManager.TickCounter("Service");
        Engine.Frame();
        Assert.True(Logged("ShowFullScreenAd - AggressiveAd Tick"));
    }

    [Fact]
    public void TheCornerPromoBannerAndTheCornerBonusTakeTurnsOnTheHud()
    {
        ToRoad();
        // The promo server answers in real time: frames run until its corner banner is in.
        for (int i = 0; i < 300 && City2017SelfAds.GetCornerBannerCodeName() != "corner"; i++)
        {
            System.Threading.Thread.Sleep(10);
            Engine.Frame();
        }
        // This allows up to 10 s of game time for the banner to be shown.
        for (int i = 0; i < 100 && !Logged("CornerBanner - Show"); i++) Engine.Run(0.1f);
        Assert.True(Logged("CornerBanner - Show"));
        Click("Corner Banner Button");
        Assert.True(Logged("CornerBanner - Press: corner"));
        // Pressing the banner opens the store page for the promo package.
        Assert.True(Logged("OpenURL: market://details?id=" + PromoServer.PromoPackage));
        Engine.Frame();
        // The corner bonus replaces the banner on the next frame.
        Assert.True(Active("Corner Bonus") && !Active("Corner Banner"));
        Engine.Run(6f);
        float wallet = Wallet;
        Click("Corner Bonus Button");
        Engine.Run(0.1f);
        // After 6 s the bonus button pays 500. The banner returns within 1.5 s.
        Assert.Equal(wallet + 500f, Wallet);
        Engine.Run(1.5f);
        Assert.True(Active("Corner Banner") && !Active("Corner Bonus"));
    }

    [Fact]
    public void TheDebugKeysAndButtonsSetFuelConditionAndMoneyAndOpenTheScreens()
    {
        Start("city2017");
        Engine.Run(1f);
        // O sets the tank to 5 %, K sets the condition to 5 %, and F11 sets the wallet to 2,000.
        Key(KeyCode.O);
        Key(KeyCode.K);
        Key(KeyCode.F11);
        Assert.Equal(0.05f, City2017CarSettings.FuelPercent(), 3);
        Assert.Equal(0.05f, City2017CarSettings.ConditionPercent(), 3);
        Assert.Equal(2000f, Wallet);
        Click("Money Control Button");
        // The spend button takes 1,000.
        Click("Spend Money Button");
        Assert.Equal(1000f, Wallet);
        // Keypad 2 opens the fuel panel after 0.6 s, Keypad 3 opens the assistance screen, and F7
        // removes the saved run count.
        Key(KeyCode.Keypad2);
        Engine.Run(0.6f);
        Assert.True(Active("Fuel Screen/Fuel Panel"));
        Key(KeyCode.Keypad3);
        Assert.True(Active("Assistance Screen"));
        Key(KeyCode.F7);
        Assert.False(PlayerPrefs.HasKey("RunCount"));
    }

    /// <summary>The fuel screen through the keypad shortcut, the tank at the given level.</summary>
    static void PumpScreen(KeyCode fuelKey)
    {
        Start("city2017");
        Engine.Run(1f);
        Key(fuelKey);
        Key(KeyCode.Keypad2);
        Engine.Run(0.6f);
    }

    static int Shown(string display)
    {
        // The display's three places are read from 2 down to 0, most significant first. Each
        // active figure, named by its digit, is folded in as value × 10 + digit, so figures 0, 6,
        // 0 read as 60.
        int value = 0;
        for (int place = 2; place >= 0; place--)
            foreach (Transform figure in Host.FindAny(display + "/" + display + " " + place).transform)
                if (figure.gameObject.activeSelf) value = value * 10 + int.Parse(figure.name);
        return value;
    }

    [Theory]
    [InlineData(5f, 0.1f, 1, 5)]       // a tap bills one whole unit
    [InlineData(5f, 3f, 12, 60)]       // whole units only: 1 + 149 x 0.075 = 12.2
    [InlineData(20f, 30f, 76, 999)]    // the room left (76 of 80) at 20 a unit, capped at 999
    public void ThePumpBillsWholeUnitsAtTheFuelPriceUpToTheFreeRoomCappedAt999(float price, float held, int units, int bill)
    {
        // The O key leaves 5 % in the tank, which is 4 of 80 units, so 76 units of room remain.
        PumpScreen(KeyCode.O);
        // The price is set after the scene starts and before pumping, so the bill uses it.
        City2017RemoteSettings.FuelPrice = price;
        HoldAsTyped("Fuel Pump Handle", held);
        Assert.Equal(units, Shown("Fuel Units"));
        Assert.Equal(bill, Shown("Fuel Bill Display"));
        Click("Fuel Panel Pay Button");
        Assert.Equal("-$" + bill, Text("Fuel Bill/Fuel Price"));
    }

    [Theory]
    [InlineData(KeyCode.K, "-$475")]   // 95 missing x 5
    [InlineData(KeyCode.J, "-$50")]    // nothing missing: the minimum
    public void TheRepairBillIsFiveAPointOfMissingConditionAndAtLeastFifty(KeyCode conditionKey, string bill)
    {
        Start("city2017");
        Engine.Run(1f);
        Key(conditionKey);
        // The service bill is opened directly, without driving, so only the condition set by the
        // key decides the amount.
        City2017Scenes.GuiController.ShowService(false);
        Assert.Equal(bill, Text("Service Bill/Service Price"));
    }
}
