/*
 * Drives the in-game phone and four popup canvases (summary, fuel, assistance and service) through
 * references set in the Inspector, and relabels their captions once at startup. Other scripts call
 * the public Show and Hide methods. The delayed variants wait a fixed time through a coroutine or
 * Invoke, then activate the canvas and call that popup's own Show, passing values read from
 * City2017Fare and City2017DataStore for the summary. Start runs TranslateCaptions, which walks
 * each canvas hierarchy and replaces known English captions with Chinese text, matching both the
 * object name and its current text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class City2017GUIController : MonoBehaviour
{
	/// <summary>
	/// These canvas references must be assigned in the scene, because every method below uses them
	/// directly, including TranslateCaptions at startup.
	/// </summary>
	[SerializeField]
	GameObject summaryCanvas = null;
	[SerializeField]
	GameObject fuelCanvas = null;
	[SerializeField]
	GameObject assistanceCanvas = null;
	[SerializeField]
	GameObject serviceCanvas = null;

	/// <summary>
	/// Receives the fare calls, is returned to its normal view when the summary closes, and has its
	/// own child captions relabelled in TranslateCaptions.
	/// </summary>
	[SerializeField]
	City2017Phone phone = null;
    [SerializeField]
    City2017GUIFailTicket failTicket = null;

    // Use this for initialization
    void Start ()
	{
        // Runs once when the component starts, so the translation pass sees the captions as they
        // were authored in the scene.
        TranslateCaptions();
    }

	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// By default the summary appears six seconds later through ShowSummaryDelay; pass false to
	/// show it at once. Both paths read price, tip, time bonus and wallet only when the canvas
	/// opens, so after a delay they reflect the values six seconds after the call.
	/// </summary>
	public void ShowSummary (bool delay = true)
	{
		if (delay) {
			// The coroutine is started by its name string, so renaming ShowSummaryDelay stops it
			// from running without any compile error; two calls start two independent waits and
			// Show runs twice.
			StartCoroutine ("ShowSummaryDelay");
		} else {
			summaryCanvas.SetActive (true);
			// Same call as in ShowSummaryDelay, so any change to these arguments has to be made in
			// both places.
			summaryCanvas.GetComponent<City2017GUISummary> ().Show (City2017Fare.GetPrice (),
			                                                        City2017Fare.GetTip (),
			                                                        City2017Fare.GetTimeBonus (),
			                                                        City2017DataStore.GetWallet (),
			                                                        true,
			                                                        5);
		}
	}

	IEnumerator ShowSummaryDelay ()
	{
		// WaitForSeconds counts scaled game time, so the wait stretches when Time.timeScale is
		// lowered and does not finish while it is zero.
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
	/// Closing the summary also calls the phone's ShowNormal, the counterpart to the ShowFare call
	/// made in StartFare.
	/// </summary>
	public void HideSummary ()
	{
		summaryCanvas.SetActive (false);
		phone.ShowNormal ();
	}

	/// <summary>
	/// Same two paths as ShowSummary, but the delayed path waits only half a second.
	/// </summary>
	public void ShowFuel (bool delay = true)
	{
		if (delay) {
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
	/// Hands the fare limits to the phone before switching it to the fare view, so the phone
	/// already holds the new values when that view comes up.
	/// </summary>
	public void StartFare (float maxTime, float maxPrice, float maxTip)
	{
		phone.StartFare (maxTime, maxPrice, maxTip);
		phone.ShowFare ();
	}

	public void ShowAssistance ()
	{
		print ("ShowAssistance");
		assistanceCanvas.SetActive (true);
		// The assistance popup has no delayed variant and always receives the fixed value 1000.
		assistanceCanvas.GetComponent<City2017GUIAssistance> ().Show (1000);
	}

    /// <summary>
    /// Passes the fail type straight through to the ticket component.
    /// </summary>
    public void ShowFailTicket(City2017FailType type)
    {
        failTicket.ShowTicket(type);
    }

    public void ShowService (bool delay = true)
	{
		if (delay) {
			// Unlike the other delayed popups, this one uses Invoke with a two-second wait. It is
			// also bound by method name, so CancelInvoke("ShowServiceDelay") can stop it, whereas
			// the coroutines above would need StopCoroutine.
			Invoke ("ShowServiceDelay", 2.0f);
		} else {
			serviceCanvas.SetActive (true);
			serviceCanvas.GetComponent<City2017GUIService> ().Show ();
		}
	}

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
    /// Public so it can be run again. Nearly every replacement requires the label to still hold its
    /// English text, so a second pass leaves labels that were already translated unchanged.
    /// </summary>
    public void TranslateCaptions()
    {
        // GetComponentsInChildren returns the phone's own Transform as well as its children and,
        // with the default arguments, skips objects whose GameObjects are inactive, so captions
        // under those objects keep their English text.
        Transform[] phoneTransforms = phone.GetComponentsInChildren<Transform>();
        for (int i = 0; i < phoneTransforms.Length; i++)
        {
            // The index is appended with no separator, so "Total Caption Text" at index 3 logs as
            // "…Total Caption Text3".
            Debug.Log("游戏地图" + phoneTransforms[i].name + i);
            if (phoneTransforms[i].name == "Total Caption Text")
            {
                // The text must equal the English caption exactly, including case and the trailing
                // symbol: a label reading "TOTAL $" is replaced, but one reading "Total $" is left
                // as it is.
                if (phoneTransforms[i].GetComponent<UnityEngine.UI.Text>().text == "TOTAL $")
                {
                    phoneTransforms[i].GetComponent<UnityEngine.UI.Text>().text = "总计";
                }
            }
            // Only objects that carry a Text component log their text, and the value logged is the
            // one left after any replacement above.
            if (phoneTransforms[i].GetComponent<UnityEngine.UI.Text>() != null)
            {
                Debug.Log("游戏地图文本" + phoneTransforms[i].GetComponent<UnityEngine.UI.Text>().text);
            }
        }

        // The summary canvas follows the same rule. Here the total caption is matched against
        // "TOTAL" without the dollar sign, so the phone and summary labels need different English
        // source texts.
        Transform[] summaryTransforms = summaryCanvas.GetComponentsInChildren<Transform>();
        for (int i = 0; i < summaryTransforms.Length; i++)
        {
            Debug.Log("游戏中" + summaryTransforms[i].name + i);
            if (summaryTransforms[i].name == "Earned Caption Text")
            {
                if (summaryTransforms[i].GetComponent<UnityEngine.UI.Text>().text == "Earned")
                {
                    summaryTransforms[i].GetComponent<UnityEngine.UI.Text>().text = "获得";
                }
            }
            if (summaryTransforms[i].name == "Extra Caption Text")
            {
                if (summaryTransforms[i].GetComponent<UnityEngine.UI.Text>().text == "Tip")
                {
                    summaryTransforms[i].GetComponent<UnityEngine.UI.Text>().text = "提示";
                }
            }
            if (summaryTransforms[i].name == "Extra Caption Text (1)")
            {
                if (summaryTransforms[i].GetComponent<UnityEngine.UI.Text>().text == "Time Bonus")
                {
                    summaryTransforms[i].GetComponent<UnityEngine.UI.Text>().text = "时间奖金";
                }
            }
            if (summaryTransforms[i].name == "Total Caption Text")
            {
                if (summaryTransforms[i].GetComponent<UnityEngine.UI.Text>().text == "TOTAL")
                {
                    summaryTransforms[i].GetComponent<UnityEngine.UI.Text>().text = "总计";
                }
            }
            // Several objects share the name "Caption Text", so the current text decides which
            // replacement applies. A label reading "Watch" skips the first check and matches the
            // second; once the first check fires, the new text cannot match the second comparison.
            if(summaryTransforms[i].name == "Caption Text")
            {
                if (summaryTransforms[i].GetComponent<UnityEngine.UI.Text>().text == "Get this amount")
                {
                    summaryTransforms[i].GetComponent<UnityEngine.UI.Text>().text = "得到这个数量";
                }
                if (summaryTransforms[i].GetComponent<UnityEngine.UI.Text>().text == "Watch")
                {
                    summaryTransforms[i].GetComponent<UnityEngine.UI.Text>().text = "观看";
                }
            }
            if(summaryTransforms[i].name == "Caption Text 2")
            {
                if (summaryTransforms[i].GetComponent<UnityEngine.UI.Text>().text == "the ad")
                {
                    summaryTransforms[i].GetComponent<UnityEngine.UI.Text>().text = "这个广告";
                }
            }
            if (summaryTransforms[i].GetComponent<UnityEngine.UI.Text>() != null)
            {
                Debug.Log("游戏中文本" + summaryTransforms[i].GetComponent<UnityEngine.UI.Text>().text);
            }
        }

        // The fuel canvas uses its own set of name and text pairs, including a "Pay" caption under
        // a different object name than on the assistance and service canvases.
        Transform[] fuelTransforms = fuelCanvas.GetComponentsInChildren<Transform>();
        for (int i = 0; i < fuelTransforms.Length; i++)
        {
            Debug.Log("加油中" + fuelTransforms[i].name + i);
            if (fuelTransforms[i].name == "Pay Caption Text")
            {
                if (fuelTransforms[i].GetComponent<UnityEngine.UI.Text>().text == "Pay")
                {
                    fuelTransforms[i].GetComponent<UnityEngine.UI.Text>().text = "赔偿";
                }
            }
            if (fuelTransforms[i].name == "Top Caption Text")
            {
                if (fuelTransforms[i].GetComponent<UnityEngine.UI.Text>().text == "Refuel your car")
                {
                    fuelTransforms[i].GetComponent<UnityEngine.UI.Text>().text = "给你的车加油";
                }
            }
            if (fuelTransforms[i].name == "Caption Text")
            {
                if (fuelTransforms[i].GetComponent<UnityEngine.UI.Text>().text == "Watch the ad")
                {
                    fuelTransforms[i].GetComponent<UnityEngine.UI.Text>().text = "观看广告";
                }
            }
            if (fuelTransforms[i].name == "Earned Caption Text")
            {
                if (fuelTransforms[i].GetComponent<UnityEngine.UI.Text>().text == "FREE")
                {
                    fuelTransforms[i].GetComponent<UnityEngine.UI.Text>().text = "免费";
                }
            }
            // This label is overwritten regardless of its current text, unlike every other caption
            // here, so it changes even if the scene already holds something else.
            if (fuelTransforms[i].name == "Wallet Text (1)")
            {
                fuelTransforms[i].GetComponent<UnityEngine.UI.Text>().text = "总计";
            }
            if (fuelTransforms[i].name == "Wallet Text (2)")
            {
                if (fuelTransforms[i].GetComponent<UnityEngine.UI.Text>().text == "FUEL UNIT PRICE $")
                {
                    fuelTransforms[i].GetComponent<UnityEngine.UI.Text>().text = "燃油单位价格";
                }
            }
            if (fuelTransforms[i].GetComponent<UnityEngine.UI.Text>() != null)
            {
                Debug.Log("加油中文本" + fuelTransforms[i].GetComponent<UnityEngine.UI.Text>().text);
            }
        }

        // The assistance canvas checks the same English captions as the fuel canvas, including
        // "Refuel your car". Its two "Caption Text" blocks run one after another, so a label
        // reading "Pay" and one reading "Watch the ad" are each handled by their own block.
        Transform[] assistanceTransforms = assistanceCanvas.GetComponentsInChildren<Transform>();
        for (int i = 0; i < assistanceTransforms.Length; i++)
        {
            Debug.Log("协助中" + assistanceTransforms[i].name + i);
            if (assistanceTransforms[i].name == "Caption Text")
            {
                if (assistanceTransforms[i].GetComponent<UnityEngine.UI.Text>().text == "Pay")
                {
                    assistanceTransforms[i].GetComponent<UnityEngine.UI.Text>().text = "赔偿";
                }
            }
            if (assistanceTransforms[i].name == "Top Caption Text")
            {
                if (assistanceTransforms[i].GetComponent<UnityEngine.UI.Text>().text == "Refuel your car")
                {
                    assistanceTransforms[i].GetComponent<UnityEngine.UI.Text>().text = "给你的车加油";
                }
            }
            if (assistanceTransforms[i].name == "Caption Text")
            {
                if (assistanceTransforms[i].GetComponent<UnityEngine.UI.Text>().text == "Watch the ad")
                {
                    assistanceTransforms[i].GetComponent<UnityEngine.UI.Text>().text = "观看广告";
                }
            }
            if (assistanceTransforms[i].name == "Earned Caption Text")
            {
                if (assistanceTransforms[i].GetComponent<UnityEngine.UI.Text>().text == "FREE")
                {
                    assistanceTransforms[i].GetComponent<UnityEngine.UI.Text>().text = "免费";
                }
            }
            if (assistanceTransforms[i].GetComponent<UnityEngine.UI.Text>() != null)
            {
                Debug.Log("协助中文本" + assistanceTransforms[i].GetComponent<UnityEngine.UI.Text>().text);
            }
        }

        // The service canvas applies the same pairs as the assistance canvas, except that the top
        // caption is matched against "Repair your car".
        Transform[] serviceTransforms = serviceCanvas.GetComponentsInChildren<Transform>();
        for (int i = 0; i < serviceTransforms.Length; i++)
        {
            Debug.Log("服务中" + serviceTransforms[i].name + i);
            if (serviceTransforms[i].name == "Caption Text")
            {
                if (serviceTransforms[i].GetComponent<UnityEngine.UI.Text>().text == "Pay")
                {
                    serviceTransforms[i].GetComponent<UnityEngine.UI.Text>().text = "赔偿";
                }
            }
            if (serviceTransforms[i].name == "Top Caption Text")
            {
                if (serviceTransforms[i].GetComponent<UnityEngine.UI.Text>().text == "Repair your car")
                {
                    serviceTransforms[i].GetComponent<UnityEngine.UI.Text>().text = "修理你的车";
                }
            }
            if (serviceTransforms[i].name == "Caption Text")
            {
                if (serviceTransforms[i].GetComponent<UnityEngine.UI.Text>().text == "Watch the ad")
                {
                    serviceTransforms[i].GetComponent<UnityEngine.UI.Text>().text = "观看广告";
                }
            }
            if (serviceTransforms[i].name == "Earned Caption Text")
            {
                if (serviceTransforms[i].GetComponent<UnityEngine.UI.Text>().text == "FREE")
                {
                    serviceTransforms[i].GetComponent<UnityEngine.UI.Text>().text = "免费";
                }
            }
            // As in the loops above, this runs for every visited object after the replacement
            // checks, so the log shows each label's final text.
            if (serviceTransforms[i].GetComponent<UnityEngine.UI.Text>() != null)
            {
                Debug.Log("服务中文本" + serviceTransforms[i].GetComponent<UnityEngine.UI.Text>().text);
            }
        }
    }
}
