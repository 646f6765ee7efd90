using UnityEngine;
using UnityEngine.UI;

public class City2017PhoneClock : MonoBehaviour
{
    public Text timerLabel = null;
    public Image clockImage = null;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Remaining seconds, clamped to 0..max so overtime never shows a negative number.
        float remainingTime = City2017Fare.GetCounterMaxTime() - City2017Fare.GetCounterTime();
        if (remainingTime < 0) remainingTime = 0;
        if (remainingTime > City2017Fare.GetCounterMaxTime()) remainingTime = City2017Fare.GetCounterMaxTime();
        timerLabel.text = remainingTime.ToString("F0") + "s";
        // Fill is not clamped; overtime gives a negative value, which the Image treats as empty.
        clockImage.fillAmount = 1f - City2017Fare.GetCounterTime() / City2017Fare.GetCounterMaxTime();
    }
}
