/*
 * Builds a bare taxi from a gravity-free rigidbody and its settings object, and drives it through
 * HUD pads pressed in code, checking speed, gear and rpm at fixed game times: no speed before the
 * engine starts, gear 1 soon after pulling back, then gear 0 with negative rpm, a heading change
 * on steering, and a stop with the brake set once the game blocks the car.
 */
using CnControls;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>The taxi's driving from the HUD pads: the engine, pulling back, steering and the block that the game sets.</summary>
public class VehicleControlTests : World
{
    /// <summary>
    /// Sets the axis and multiplier before the pointer-down event, so the pad comes back already
    /// held until its Release.
    /// </summary>
    static DpadAxis Pad(string axis, float value)
    {
        var pad = new GameObject(axis).AddComponent<DpadAxis>();
        pad.AxisName = axis;
        pad.AxisMultiplier = value;
        pad.OnPointerDown(new PointerEventData(null));
        return pad;
    }

    [Fact]
    public void ThePadDrivesOnlyWithTheEngineOnPullingBackBrakesThenReversesAndABlockedCarStops()
    {
        GameObject car = new GameObject("Player Car");
        Rigidbody body = car.AddComponent<Rigidbody>();
        body.useGravity = false;
        VehicleControl control = car.AddComponent<VehicleControl>();
        var settings = new GameObject("Car Settings").AddComponent<City2017CarSettings>();
        // The settings' car fields are filled through Host.Set, and a frame runs before any pad is
        // pressed.
        Host.Set(settings, "car", car);
        Host.Set(settings, "carControl", control);
        Engine.Frame();
        DpadAxis forward = Pad("Vertical", 1f);
        Engine.Run(1f);
        Assert.Equal(0f, control.GetSpeed());

        City2017CarSettings.OnEngine();
        Engine.Run(3f);
        forward.Release();
        DpadAxis back = Pad("Vertical", -1f);
        Engine.Run(0.5f);
        Assert.Equal(1, control.currentGear);
        Assert.InRange(control.GetSpeed(), 15f, 17f);
        Engine.Run(3f);
        Assert.Equal(0, control.currentGear);
        Assert.True(control.rpm < 0f);
        Assert.Equal(20f, control.GetSpeed(), 2);

        Pad("Horizontal", 1f);
        float heading = car.transform.eulerAngles.y;
        Engine.Run(0.5f);
        Assert.NotEqual(heading, car.transform.eulerAngles.y);

        City2017GameplayMenager.BlockCar();
        Engine.Run(1f);
        Assert.Equal(0f, control.GetSpeed());
        Assert.True(control.brake);
    }
}
