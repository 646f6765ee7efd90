using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class City2017GUIController : MonoBehaviour
{
	[SerializeField]
	GameObject summaryCanvas = null;
	[SerializeField]
	GameObject fuelCanvas = null;
	[SerializeField]
	GameObject assistanceCanvas = null;
	[SerializeField]
	GameObject serviceCanvas = null;

	[SerializeField]
	City2017Phone phone = null;
    [SerializeField]
    City2017GUIFailTicket failTicket = null;

    // Use this for initialization
    void Start ()
	{
        // Translation runs once, in Start. Captions the screens set later in code overwrite it.
        UIDisPlay();
    }

	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Shows the end-of-fare summary. By default it waits six seconds, otherwise it shows at once.
	/// The fare values and wallet are read when the summary appears, not when this is called.
	/// </summary>
	public void ShowSummary (bool delay = true)
	{
		if (delay) {
			// Started by name, so the string must match the coroutine's method name exactly. Each
			// call with delay schedules its own display, so two quick calls show the summary
			// twice.
			StartCoroutine ("ShowSummaryDelay");
		} else {
			// The canvas is activated before Show so that the summary component runs on an active
			// object.
			summaryCanvas.SetActive (true);
			summaryCanvas.GetComponent<City2017GUISummary> ().Show (City2017Fare.GetPrice (),
			                                                        City2017Fare.GetTip (),
			                                                        City2017Fare.GetTimeBonus (),
			                                                        City2017DataStore.GetWallet (),
			                                                        true,
			                                                        5);
		}
	}

	/// <summary>
	/// Waits six seconds of scaled time, so a zero time scale holds the summary back until time
	/// resumes.
	/// </summary>
	IEnumerator ShowSummaryDelay ()
	{
		yield return new WaitForSeconds (6);

		summaryCanvas.SetActive (true);
		summaryCanvas.GetComponent<City2017GUISummary> ().Show (City2017Fare.GetPrice (),
		                                                        City2017Fare.GetTip (),
		                                                        City2017Fare.GetTimeBonus (),
		                                                        City2017DataStore.GetWallet (),
		                                                        true,
		                                                        5);
	}

	/// <summary>
	/// Closing the summary also returns the phone to its normal view.
	/// </summary>
	public void HideSummary ()
	{
		summaryCanvas.SetActive (false);
		phone.ShowNormal ();
	}

	/// <summary>
	/// Shows the refuelling offer, after half a second by default.
	/// </summary>
	public void ShowFuel (bool delay = true)
	{
		if (delay) {
			// Started by string name, like the summary coroutine. Renaming ShowFuelDelay breaks
			// this call without a compile error.
			StartCoroutine ("ShowFuelDelay");
		} else {
			fuelCanvas.SetActive (true);
			fuelCanvas.GetComponent<City2017GUIFuel> ().Show ();
		}
	}

	IEnumerator ShowFuelDelay ()
	{
		yield return new WaitForSeconds (0.5f);

		fuelCanvas.SetActive (true);
		fuelCanvas.GetComponent<City2017GUIFuel> ().Show ();
	}

	public void HideFuel ()
	{
		fuelCanvas.SetActive (false);
	}

	/// <summary>
	/// The fare has to be started on the phone before the fare display is shown, so the display has
	/// values to read.
	/// </summary>
	public void StartFare (float maxTime, float maxPrice, float maxTip)
	{
		phone.StartFare (maxTime, maxPrice, maxTip);
		phone.ShowFare ();
	}

	/// <summary>
	/// Shows the assistance screen at once; unlike the other screens it has no delayed path.
	/// </summary>
	public void ShowAssistance ()
	{
		print ("ShowAssistance");
		assistanceCanvas.SetActive (true);
		assistanceCanvas.GetComponent<City2017GUIAssistance> ().Show (1000);
	}

    public void ShowFailTicket(City2017FailType type)
    {
        failTicket.ShowTicket(type);
    }

    /// <summary>
    /// Shows the repair offer, after two seconds by default.
    /// </summary>
    public void ShowService (bool delay = true)
	{
		if (delay) {
			// Uses Invoke rather than a coroutine. The delay counts scaled time, and the method is
			// looked up by name, so renaming ShowServiceDelay silently stops the delayed display.
			Invoke ("ShowServiceDelay", 2.0f);
		} else {
			serviceCanvas.SetActive (true);
			serviceCanvas.GetComponent<City2017GUIService> ().Show ();
		}
	}

	/// <summary>
	/// Target of the delayed Invoke in ShowService; mirrors its immediate branch.
	/// </summary>
	void ShowServiceDelay ()
	{
		serviceCanvas.SetActive (true);
		serviceCanvas.GetComponent<City2017GUIService> ().Show ();
	}

	public void HideService ()
	{
		serviceCanvas.SetActive (false);
	}

    /// <summary>
    /// Rewrites English captions to Chinese by walking each screen's hierarchy. A caption changes
    /// only when both its object name and its current text match, so a second run leaves
    /// already-translated captions alone.
    /// </summary>
    public void UIDisPlay()
    {
        // GetComponentsInChildren includes the root itself and, by default, skips inactive
        // GameObjects. Captions under a canvas that is switched off when Start runs are therefore
        // neither visited nor translated.
        Transform[] trans6 = phone.GetComponentsInChildren<Transform>();
        for (int i = 0; i < trans6.Length; i++)
        {
            // The name and index are concatenated with no separator, so "Text" at index 12 logs as
            // "Text12".
            Debug.Log("游戏地图" + trans6[i].name + i);
            if (trans6[i].name == "Total Caption Text")
            {
                if (trans6[i].GetComponent<UnityEngine.UI.Text>().text == "TOTAL $")
                {
                    trans6[i].GetComponent<UnityEngine.UI.Text>().text = "总计";
                }
            }
            if (trans6[i].GetComponent<UnityEngine.UI.Text>() != null)
            {
                Debug.Log("游戏地图文本" + trans6[i].GetComponent<UnityEngine.UI.Text>().text);
            }
        }

        Transform[] trans = summaryCanvas.GetComponentsInChildren<Transform>();
        for (int i = 0; i < trans.Length; i++)
        {
            Debug.Log("游戏中" + trans[i].name + i);
            if (trans[i].name == "Earned Caption Text")
            {
                if (trans[i].GetComponent<UnityEngine.UI.Text>().text == "Earned")
                {
                    trans[i].GetComponent<UnityEngine.UI.Text>().text = "获得";
                }
            }
            if (trans[i].name == "Extra Caption Text")
            {
                if (trans[i].GetComponent<UnityEngine.UI.Text>().text == "Tip")
                {
                    trans[i].GetComponent<UnityEngine.UI.Text>().text = "提示";
                }
            }
            if (trans[i].name == "Extra Caption Text (1)")
            {
                if (trans[i].GetComponent<UnityEngine.UI.Text>().text == "Time Bonus")
                {
                    trans[i].GetComponent<UnityEngine.UI.Text>().text = "时间奖金";
                }
            }
            if (trans[i].name == "Total Caption Text")
            {
                if (trans[i].GetComponent<UnityEngine.UI.Text>().text == "TOTAL")
                {
                    trans[i].GetComponent<UnityEngine.UI.Text>().text = "总计";
                }
            }
            // One object can hold either caption. The two checks run in order on the current text,
            // so at most one of them matches.
            if(trans[i].name == "Caption Text")
            {
                if (trans[i].GetComponent<UnityEngine.UI.Text>().text == "Get this amount")
                {
                    trans[i].GetComponent<UnityEngine.UI.Text>().text = "得到这个数量";
                }
                if (trans[i].GetComponent<UnityEngine.UI.Text>().text == "Watch")
                {
                    trans[i].GetComponent<UnityEngine.UI.Text>().text = "观看";
                }
            }
            if(trans[i].name == "Caption Text 2")
            {
                if (trans[i].GetComponent<UnityEngine.UI.Text>().text == "the ad")
                {
                    trans[i].GetComponent<UnityEngine.UI.Text>().text = "这个广告";
                }
            }
            if (trans[i].GetComponent<UnityEngine.UI.Text>() != null)
            {
                Debug.Log("游戏中文本" + trans[i].GetComponent<UnityEngine.UI.Text>().text);
            }
        }

        Transform[] trans2 = fuelCanvas.GetComponentsInChildren<Transform>();
        for (int i = 0; i < trans2.Length; i++)
        {
            Debug.Log("加油中" + trans2[i].name + i);
            if (trans2[i].name == "Pay Caption Text")
            {
                if (trans2[i].GetComponent<UnityEngine.UI.Text>().text == "Pay")
                {
                    trans2[i].GetComponent<UnityEngine.UI.Text>().text = "赔偿";
                }
            }
            if (trans2[i].name == "Top Caption Text")
            {
                if (trans2[i].GetComponent<UnityEngine.UI.Text>().text == "Refuel your car")
                {
                    trans2[i].GetComponent<UnityEngine.UI.Text>().text = "给你的车加油";
                }
            }
            if (trans2[i].name == "Caption Text")
            {
                if (trans2[i].GetComponent<UnityEngine.UI.Text>().text == "Watch the ad")
                {
                    trans2[i].GetComponent<UnityEngine.UI.Text>().text = "观看广告";
                }
            }
            if (trans2[i].name == "Earned Caption Text")
            {
                if (trans2[i].GetComponent<UnityEngine.UI.Text>().text == "FREE")
                {
                    trans2[i].GetComponent<UnityEngine.UI.Text>().text = "免费";
                }
            }
            // Unlike the other captions, this one is replaced whatever its text is, so any text
            // set in the editor is lost.
            if (trans2[i].name == "Wallet Text (1)")
            {
                trans2[i].GetComponent<UnityEngine.UI.Text>().text = "总计";
            }
            if (trans2[i].name == "Wallet Text (2)")
            {
                if (trans2[i].GetComponent<UnityEngine.UI.Text>().text == "FUEL UNIT PRICE $")
                {
                    trans2[i].GetComponent<UnityEngine.UI.Text>().text = "燃油单位价格";
                }
            }
            if (trans2[i].GetComponent<UnityEngine.UI.Text>() != null)
            {
                Debug.Log("加油中文本" + trans2[i].GetComponent<UnityEngine.UI.Text>().text);
            }
        }

        Transform[] trans3 = assistanceCanvas.GetComponentsInChildren<Transform>();
        for (int i = 0; i < trans3.Length; i++)
        {
            Debug.Log("协助中" + trans3[i].name + i);
            // This block and the "Caption Text" block below test the same name. The text check
            // decides which replacement applies.
            if (trans3[i].name == "Caption Text")
            {
                if (trans3[i].GetComponent<UnityEngine.UI.Text>().text == "Pay")
                {
                    trans3[i].GetComponent<UnityEngine.UI.Text>().text = "赔偿";
                }
            }
            if (trans3[i].name == "Top Caption Text")
            {
                if (trans3[i].GetComponent<UnityEngine.UI.Text>().text == "Refuel your car")
                {
                    trans3[i].GetComponent<UnityEngine.UI.Text>().text = "给你的车加油";
                }
            }
            if (trans3[i].name == "Caption Text")
            {
                if (trans3[i].GetComponent<UnityEngine.UI.Text>().text == "Watch the ad")
                {
                    trans3[i].GetComponent<UnityEngine.UI.Text>().text = "观看广告";
                }
            }
            if (trans3[i].name == "Earned Caption Text")
            {
                if (trans3[i].GetComponent<UnityEngine.UI.Text>().text == "FREE")
                {
                    trans3[i].GetComponent<UnityEngine.UI.Text>().text = "免费";
                }
            }
            if (trans3[i].GetComponent<UnityEngine.UI.Text>() != null)
            {
                Debug.Log("协助中文本" + trans3[i].GetComponent<UnityEngine.UI.Text>().text);
            }
        }

        Transform[] trans4 = serviceCanvas.GetComponentsInChildren<Transform>();
        for (int i = 0; i < trans4.Length; i++)
        {
            Debug.Log("服务中" + trans4[i].name + i);
            if (trans4[i].name == "Caption Text")
            {
                if (trans4[i].GetComponent<UnityEngine.UI.Text>().text == "Pay")
                {
                    trans4[i].GetComponent<UnityEngine.UI.Text>().text = "赔偿";
                }
            }
            if (trans4[i].name == "Top Caption Text")
            {
                if (trans4[i].GetComponent<UnityEngine.UI.Text>().text == "Repair your car")
                {
                    trans4[i].GetComponent<UnityEngine.UI.Text>().text = "修理你的车";
                }
            }
            if (trans4[i].name == "Caption Text")
            {
                if (trans4[i].GetComponent<UnityEngine.UI.Text>().text == "Watch the ad")
                {
                    trans4[i].GetComponent<UnityEngine.UI.Text>().text = "观看广告";
                }
            }
            if (trans4[i].name == "Earned Caption Text")
            {
                if (trans4[i].GetComponent<UnityEngine.UI.Text>().text == "FREE")
                {
                    trans4[i].GetComponent<UnityEngine.UI.Text>().text = "免费";
                }
            }
            if (trans4[i].GetComponent<UnityEngine.UI.Text>() != null)
            {
                Debug.Log("服务中文本" + trans4[i].GetComponent<UnityEngine.UI.Text>().text);
            }
        }
    }
}
