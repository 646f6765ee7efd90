/*
 * Shop spot for one purchasable car. When something enters the trigger, the spot's pin shrinks
 * away. Once the player's car is in the spot and slower than 60, the car is frozen, and the car
 * manager is asked to move it onto this spot and show the shop with this car's name, price and
 * stats. Leaving the trigger restores the pin and lets the shop appear again on the next visit.
 */
using DG.Tweening;
using UnityEngine;

public class City2017CarCovered : MonoBehaviour {

    [SerializeField]
    private string carCodeName = string.Empty;
    [SerializeField]
    public bool isOld;
    [SerializeField]
    private bool reset;
    [SerializeField]
    private float price;
    [SerializeField]
    private float carSpeed;
    [SerializeField]
    private float carFuel;
    [SerializeField]
    private float carCondition;
    
	[SerializeField]
	private Transform carTransform;
	private bool carInSpot;
	private bool screenIsVisible;
    [SerializeField]
    private GameObject pin;

    private int delay;

    [SerializeField]
    private VehicleControl car;
    private Rigidbody carRigidbody;
    [SerializeField]
	private City2017CarManager carManager;


	void Start () {
        // Without a code name the spot cannot form its save keys, so it logs an error and removes
        // itself.
        if (carCodeName.Length == 0)
        {
            Debug.LogError("Car Name Error!!");
            Destroy(gameObject);
            return;
        }

        // The reset flag clears this car's saved purchase state on every start.
        if(reset)
            PlayerPrefsX.SetBool("Car_" + carCodeName + "_is_bought", false);

        bool isBought = PlayerPrefsX.GetBool("Car_" + carCodeName + "_is_bought", false);

        carRigidbody = car.GetComponent<Rigidbody>();
    }

    void FixedUpdate() {

        if (carInSpot && !screenIsVisible)
        {
            float speed = car.GetSpeed();
			if (speed < 60f)
            {
                carRigidbody.isKinematic = true;
                screenIsVisible = true;
                carManager.SetCarTargetPosition(carTransform);
                carManager.ShowShop(gameObject, carCodeName, price, carSpeed, carFuel, carCondition);
            }
        }
    }

    void OnTriggerEnter(Collider other)
	{
		if (!carInSpot)
		{
			carInSpot = true;
			pin.transform.DOScale(new Vector3(0f, 0f, 0f), 0.15f).SetEase(Ease.Linear);
		}
	}

	void OnTriggerExit(Collider other) {
		if (carInSpot) {
			screenIsVisible = false;
			carInSpot = false;
			pin.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f).SetEase(Ease.Linear);
		}

		delay = 0;
	}
}
