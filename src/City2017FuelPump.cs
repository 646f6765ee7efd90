/*
 * Runs one pump's refuel sequence. CarOnSpot notifies City2017GameCore, blocks the car, turns off
 * brake and reverse lights, hides the spot and shows the pistol and hose line. StartRefueling
 * starts the pump sound and sets the status to On. Update then fills the tank until it is full,
 * and StopRefueling restores the pump and unblocks the car one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class City2017FuelPump : MonoBehaviour
{
    [SerializeField] private GameObject car, spot, fuelPistol, fuelLineStartPoint, fuelLineMetaPoint, pompSound;
    [SerializeField] private LineRenderer lineRenderer;
    private City2017FuelPumpStatus status;
    private float startFuel;
    private float fuel;
    private float speed = 0.12f;
    // Start is called before the first frame update
    void Start()
    {
        status = City2017FuelPumpStatus.CarOut;
    }

    // Update is called once per frame
    void Update()
    {
        if (status == City2017FuelPumpStatus.On)
        {
            if (City2017CarSettings.FuelPercent() < 1f)
            {
                // Fill rate is 12% of the tank per second; from 0.4 full, the tank is full after
                // 0.6 / 0.12 = 5 s.
                City2017CarSettings.SetFuelPercent(City2017CarSettings.FuelPercent() + speed * Time.deltaTime);
            } else
            {
                // Leaving On first stops Update from starting the coroutine again on later frames.
                status = City2017FuelPumpStatus.Off;
                City2017CarSettings.SetFuelPercent(1f);
                StartCoroutine(StopRefueling());
            }
        }
    }

    public void CarOnSpot()
    {
        Debug.Log("CarOnSpot");
        City2017GameCore.StartCarRefueling(this);
        City2017GameplayMenager.BlockCar();
        car.GetComponentInChildren<City2017CarLights>().BrakeOFF();
        car.GetComponentInChildren<City2017CarLights>().BackOFF();
        spot.SetActive(false);
        status = City2017FuelPumpStatus.CarIn;
        fuelPistol.SetActive(true);
        // The hose line is drawn once between the two points' positions at this moment.
        lineRenderer.SetPosition(0, fuelLineStartPoint.transform.position);
        lineRenderer.SetPosition(1, fuelLineMetaPoint.transform.position);
        lineRenderer.enabled = true;
    }

    public void StartRefueling()
    {
        pompSound.SetActive(true);
        status = City2017FuelPumpStatus.On;
    }

    IEnumerator StopRefueling()
    {
        yield return new WaitForSeconds(1);
        pompSound.SetActive(false);
        spot.SetActive(true);
        lineRenderer.enabled = false;
        fuelPistol.SetActive(false);
        status = City2017FuelPumpStatus.CarOut;
        City2017GameCore.EndCarRefueling();
        City2017GameplayMenager.UnblockCar();
    }

    /// <summary>
    /// Restores the pump and unblocks the car at once, without waiting for a full tank.
    /// </summary>
    public void EndRefueling()
    {
        spot.SetActive(true);
        lineRenderer.enabled = false;
        fuelPistol.SetActive(false);
        status = City2017FuelPumpStatus.CarOut;
        City2017GameCore.EndCarRefueling();
        City2017GameplayMenager.UnblockCar();
    }
}
