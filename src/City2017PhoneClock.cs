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
        float value = City2017Fare.GetCounterMaxTime() - City2017Fare.GetCounterTime();
        if (value < 0) value = 0;
        if (value > City2017Fare.GetCounterMaxTime()) value = City2017Fare.GetCounterMaxTime();
        timerLabel.text = value.ToString("F0") + "s";
        // Fill is not clamped; overtime gives a negative value, which the Image treats as empty.
        clockImage.fillAmount = 1f - City2017Fare.GetCounterTime() / City2017Fare.GetCounterMaxTime();
    }
}
