using UnityEngine;

public class City2017HUDDigitDisplay : MonoBehaviour
{
    [SerializeField] private City2017HUDDigit[] digits;

    [SerializeField] private int count = 0;

    private int testValue = 0;
	// Use this for initialization
	void Start ()
	{
	   SetValue(0);
	}

    /// <summary>
    /// Shows the last three decimal digits, ones in digits[0]; 1234 displays as 234. digits needs
    /// at least three entries.
    /// </summary>
    public void SetValue(int value)
    {
        digits[0].ShowDigit(GetDigit(value, 1));
        digits[1].ShowDigit(GetDigit(value, 2));
        digits[2].ShowDigit(GetDigit(value, 3));
    }

    /// <summary>
    /// Returns the digit at position, counting from 1 for ones: 345 with 2 gives 345 / 10 =
    /// 34.5, truncated to 34, then 4.
    /// </summary>
    private int GetDigit(int value, int position)
    {
        float shifted = value / Mathf.Pow(10, position - 1);

        int truncated = ((int) shifted);
        return (truncated %= 10);
    }
}
