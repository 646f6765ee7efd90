/*
 * Clears the bought flag saved for each car named in carsName, then quits the application.
 */
using UnityEngine;

public class City2017CoveredCarsManager : MonoBehaviour
{
    [SerializeField] private string[] carsName;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void ResetCars()
    {
        Debug.Log("ResetCars");
        foreach(string name in carsName)
        {
            PlayerPrefsX.SetBool("Car_" + name + "_is_bought", false);
        }
        Application.Quit();
    }
}
