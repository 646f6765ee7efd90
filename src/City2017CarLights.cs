/*
 * Drives a vehicle's rear and roof lamp visuals by swapping which of each lamp's ON, OFF and CRASH
 * GameObjects is active. Start turns the brake, third and reverse lamps off. Update then reads the
 * linked VehicleControl every frame and picks BrakeOn or BrakeOFF, then BackON or BackOFF.
 * BrokeLight marks one lamp broken through per-lamp flags that the toggle methods check, so a
 * broken lamp keeps its CRASH object and stops reacting. The roof light changes only through
 * TopLightOn and TopLightOff.
 */
using UnityEngine;

public class City2017CarLights : MonoBehaviour
{
    /// <summary>
    /// A true flag makes the brake and reverse toggles leave that lamp alone; only the Broke
    /// methods set these, and nothing in this class clears them.
    /// </summary>
    [SerializeField]
    private bool tailLightBrakeL_is_broken = false;

    [SerializeField]
    private bool tailLightBrakeR_is_broken = false;

    [SerializeField]
    private bool trunkLightBrakeL_is_broken = false;

    [SerializeField]
    private bool trunkLightBrakeR_is_broken = false;

    [SerializeField]
    private bool trunkLightRevL_is_broken = false;

    [SerializeField]
    private bool trunkLightRevR_is_broken = false;

    /// <summary>
    /// Each lamp has three alternate objects, CRASH, OFF and ON, and the methods below keep one of
    /// them visible.
    /// </summary>
    [SerializeField]
    public GameObject tailLightBrakeL_CRASH;

    [SerializeField]
    public GameObject tailLightBrakeL_OFF;

    [SerializeField]
    public GameObject tailLightBrakeL_ON;

    [SerializeField]
    public GameObject tailLightBrakeR_CRASH;

    [SerializeField]
    public GameObject tailLightBrakeR_OFF;

    [SerializeField]
    public GameObject tailLightBrakeR_ON;

    [SerializeField]
    public GameObject trunkLightBrakeL_CRASH;

    [SerializeField]
    public GameObject trunkLightBrakeL_OFF;

    [SerializeField]
    public GameObject trunkLightBrakeL_ON;

    [SerializeField]
    public GameObject trunkLightBrakeR_CRASH;

    [SerializeField]
    public GameObject trunkLightBrakeR_OFF;

    [SerializeField]
    public GameObject trunkLightBrakeR_ON;

    [SerializeField]
    public GameObject trunkLightRevL_CRASH;

    [SerializeField]
    public GameObject trunkLightRevL_OFF;

    [SerializeField]
    public GameObject trunkLightRevL_ON;

    [SerializeField]
    public GameObject trunkLightRevR_CRASH;

    [SerializeField]
    public GameObject trunkLightRevR_OFF;

    [SerializeField]
    public GameObject trunkLightRevR_ON;

    /// <summary>
    /// The roof and third lights have no broken flag or CRASH object, so they always follow their
    /// toggles.
    /// </summary>
    [SerializeField]
    public GameObject topLightON;

    [SerializeField]
    public GameObject topLightOFF;

    [SerializeField]
    public GameObject thirdLightON;

    [SerializeField]
    public GameObject thirdLightOFF;

    /// <summary>
    /// Read every frame in Update for brake, accel, speed and currentGear, so it must be assigned.
    /// </summary>
    [SerializeField]
    private VehicleControl car;

    [SerializeField]
    private AudioSource crashGlassAudio;

    private void Start()
    {
        // Starts from a known all-off state before the first Update.
        BrakeOFF();
        BackOFF();
    }

    private void Update()
    {
        if (car.brake)
        {
            BrakeOn();
        }
        else if (car.accel < 0 && car.speed >= 1f)
        {
            // Negative accel counts as braking only while speed is at least 1: accel -0.5 at speed
            // 3 reaches here, while at speed 0.5 it falls through to BrakeOFF.
            BrakeOn();
        }
        else
        {
            BrakeOFF();
        }

        // BrakeOFF above also switches the reverse lamps off, so this check must run after it to
        // set their final state; speed 5 in gear 0 turns them on, while speed 4.9 leaves them off.
        if (car.speed >= 5f && car.currentGear == 0)
        {
            BackON();
        }
        else
        {
            BackOFF();
        }
    }

    /// <summary>
    /// Unbroken brake lamps go to ON; broken ones are skipped so their CRASH object stays visible.
    /// </summary>
    public void BrakeOn()
    {
        if (!this.tailLightBrakeL_is_broken)
        {
            this.tailLightBrakeL_OFF.SetActive(false);
            this.tailLightBrakeL_ON.SetActive(true);
        }

        if (!this.tailLightBrakeR_is_broken)
        {
            this.tailLightBrakeR_OFF.SetActive(false);
            this.tailLightBrakeR_ON.SetActive(true);
        }

        // The trunk brake pair is optional: an unassigned or destroyed Unity object tests false,
        // and the left OFF object stands in for both sides.
        if (this.trunkLightBrakeL_OFF)
        {
            if (!this.trunkLightBrakeL_is_broken)
            {
                this.trunkLightBrakeL_OFF.SetActive(false);
                this.trunkLightBrakeL_ON.SetActive(true);
            }

            if (!this.trunkLightBrakeR_is_broken)
            {
                this.trunkLightBrakeR_OFF.SetActive(false);
                this.trunkLightBrakeR_ON.SetActive(true);
            }
        }

        // The third light has no broken state and is lit on every braking frame.
        thirdLightOFF.SetActive(false);
        thirdLightON.SetActive(true);
    }

    /// <summary>
    /// Besides the brake lamps, this resets the reverse lamps and the third light; for broken lamps
    /// it re-shows CRASH rather than touching ON and OFF.
    /// </summary>
    public void BrakeOFF()
    {
        if (!this.tailLightBrakeL_is_broken)
        {
            this.tailLightBrakeL_ON.SetActive(false);
            this.tailLightBrakeL_OFF.SetActive(true);
        }
        else
        {
            this.tailLightBrakeL_CRASH.SetActive(true);
        }

        if (!this.tailLightBrakeR_is_broken)
        {
            this.tailLightBrakeR_ON.SetActive(false);
            this.tailLightBrakeR_OFF.SetActive(true);
        }
        else
        {
            this.tailLightBrakeR_CRASH.SetActive(true);
        }

        // Presence here is checked through trunkLightBrakeL_CRASH rather than the OFF object used
        // in BrakeOn, so both must be assigned or unassigned together.
        if (this.trunkLightBrakeL_CRASH)
        {
            if (!this.trunkLightBrakeL_is_broken)
            {
                this.trunkLightBrakeL_ON.SetActive(false);
                this.trunkLightBrakeL_OFF.SetActive(true);
            }
            else
            {
                this.trunkLightBrakeL_CRASH.SetActive(true);
            }

            if (!this.trunkLightBrakeR_is_broken)
            {
                this.trunkLightBrakeR_ON.SetActive(false);
                this.trunkLightBrakeR_OFF.SetActive(true);
            }
            else
            {
                this.trunkLightBrakeR_CRASH.SetActive(true);
            }
        }

        // Reverse lamps are switched off here as well, which is why Update calls BackON or BackOFF
        // afterwards.
        if (!this.trunkLightRevL_is_broken)
        {
            this.trunkLightRevL_ON.SetActive(false);
            this.trunkLightRevL_OFF.SetActive(true);
        }
        else
        {
            this.trunkLightRevL_CRASH.SetActive(true);
        }

        if (!this.trunkLightRevR_is_broken)
        {
            this.trunkLightRevR_ON.SetActive(false);
            this.trunkLightRevR_OFF.SetActive(true);
        }
        else
        {
            this.trunkLightRevR_CRASH.SetActive(true);
        }

        thirdLightOFF.SetActive(true);
        thirdLightON.SetActive(false);
    }

    /// <summary>
    /// Only unbroken reverse lamps change; a broken one keeps its CRASH object.
    /// </summary>
    public void BackON()
    {
        if (!this.trunkLightRevL_is_broken)
        {
            this.trunkLightRevL_OFF.SetActive(false);
            this.trunkLightRevL_ON.SetActive(true);
        }

        if (!this.trunkLightRevR_is_broken)
        {
            this.trunkLightRevR_OFF.SetActive(false);
            this.trunkLightRevR_ON.SetActive(true);
        }
    }

    public void BackOFF()
    {
        if (!this.trunkLightRevL_is_broken)
        {
            this.trunkLightRevL_OFF.SetActive(true);
            this.trunkLightRevL_ON.SetActive(false);
        }

        if (!this.trunkLightRevR_is_broken)
        {
            this.trunkLightRevR_OFF.SetActive(true);
            this.trunkLightRevR_ON.SetActive(false);
        }
    }

    /// <summary>
    /// Routes a damage event to the lamp named by type and plays the glass sound.
    /// </summary>
    public void BrokeLight(CarLightType type)
    {
        // Skipping Play while the clip is running keeps rapid repeated hits from restarting the
        // sound.
        if (!crashGlassAudio.isPlaying)
        {
            crashGlassAudio.Play();
        }
        // A type with no case here still plays the sound but breaks no lamp.
        switch (type)
        {
            case CarLightType.TailLightBrakeL:
                {
                    BrokeTailLighL();
                    break;
                }

            case CarLightType.TailLightBrakeR:
                {
                    BrokeTailLighR();
                    break;
                }

            case CarLightType.TrunkLightBrakeL:
                {
                    BrokeTrunkLighL();
                    break;
                }

            case CarLightType.TrunkLightBrakeR:
                {
                    BrokeTrunkLighR();
                    break;
                }

            case CarLightType.TrunkLightRevL:
                {
                    BrokeTrunkRevLighL();
                    break;
                }

            case CarLightType.TrunkLightRevR:
                {
                    BrokeTrunkRevLighR();
                    break;
                }
        }
    }

    /// <summary>
    /// Public toggles for the roof light; nothing in Update touches it, so it holds whatever state
    /// the last call set.
    /// </summary>
    public void TopLightOn()
    {
        topLightON.SetActive(true);
        topLightOFF.SetActive(false);
    }
    public void TopLightOff()
    {
        topLightON.SetActive(false);
        topLightOFF.SetActive(true);
    }

    /// <summary>
    /// Setting the flag first matters: later BrakeOn/BackON calls check it and skip this lamp,
    /// leaving the crash object shown.
    /// </summary>
    private void BrokeTailLighL()
    {
        this.tailLightBrakeL_is_broken = true;
        this.tailLightBrakeL_CRASH.SetActive(true);
        this.tailLightBrakeL_OFF.SetActive(false);
        this.tailLightBrakeL_ON.SetActive(false);
    }

    private void BrokeTailLighR()
    {
        this.tailLightBrakeR_is_broken = true;
        this.tailLightBrakeR_CRASH.SetActive(true);
        this.tailLightBrakeR_OFF.SetActive(false);
        this.tailLightBrakeR_ON.SetActive(false);
    }

    /// <summary>
    /// Same pattern for the trunk brake lamps, but with no presence check like the one in BrakeOn
    /// and BrakeOFF, so these objects must be assigned whenever this type is raised.
    /// </summary>
    private void BrokeTrunkLighL()
    {
        this.trunkLightBrakeL_is_broken = true;
        this.trunkLightBrakeL_CRASH.SetActive(true);
        this.trunkLightBrakeL_OFF.SetActive(false);
        this.trunkLightBrakeL_ON.SetActive(false);
    }

    private void BrokeTrunkLighR()
    {
        this.trunkLightBrakeR_is_broken = true;
        this.trunkLightBrakeR_CRASH.SetActive(true);
        this.trunkLightBrakeR_OFF.SetActive(false);
        this.trunkLightBrakeR_ON.SetActive(false);
    }

    /// <summary>
    /// Once a reverse lamp is flagged, BackON, BackOFF and BrakeOFF no longer switch it, so it
    /// stays broken for the life of this component.
    /// </summary>
    private void BrokeTrunkRevLighL()
    {
        this.trunkLightRevL_is_broken = true;
        this.trunkLightRevL_CRASH.SetActive(true);
        this.trunkLightRevL_OFF.SetActive(false);
        this.trunkLightRevL_ON.SetActive(false);
    }

    private void BrokeTrunkRevLighR()
    {
        this.trunkLightRevR_is_broken = true;
        this.trunkLightRevR_CRASH.SetActive(true);
        this.trunkLightRevR_OFF.SetActive(false);
        this.trunkLightRevR_ON.SetActive(false);
    }
}
