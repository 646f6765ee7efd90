/*
 * Drives a corner bonus offer. When an ad can play, it picks a fuel, health or cash bonus from the
 * car's state and animates a panel open after displayDelay seconds. A fill bar then drains over
 * bonusTime seconds; when it empties, HideBonus plays the closing animation, whose end calls
 * HideBonusComplete to raise the static HideComplete event. If no ad can play, ShowBonus returns
 * false and schedules HideBonusComplete two seconds later, so listeners still receive
 * HideComplete. The countdown pauses while the object is disabled and resumes when it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class City2017GUIBonus : MonoBehaviour
{
	[SerializeField]
	private City2017AdsCornerBonus cornerBonus;

	[SerializeField]
	private Image bonusBackImage;
	[SerializeField]
	private Image bonusButtonImage;
	[SerializeField]
	private Image bonusExtraImage;
	[SerializeField]
	private Image bonusPercentImage;
	[SerializeField]
	private Image bonusExtraBackImage;

	[SerializeField]
	private float bonusTime = 10f;
	/// <summary>
	/// Added to bonusTime to give time; with the defaults, time starts at 10 + 4 = 14.
	/// </summary>
	private float extraTime = 4f;

	[SerializeField]
	private float displayDelay = 5f;

	private float time;
	private bool countdownIsActive = false;

	private BonusType bonusType;

	[SerializeField]
	private Sprite[] icons;

	/// <summary>
	/// Set to false only when no ad was available, and in that case HideBonus does nothing for that
	/// showing.
	/// </summary>
	private bool bonusIsAvaliable = true;


	public delegate void cornerBonusDelegate();
	public static event cornerBonusDelegate HideComplete;

	/// <summary>
	/// Held in a field so OnEnable, OnDisable and HideBonusComplete can resume, pause and kill the
	/// countdown.
	/// </summary>
	DG.Tweening.Tweener countdownTween;

	/// <summary>
	/// Collapses the panel to zero size, offset 62.5 to the right, which is the state ShowBonus
	/// animates from.
	/// </summary>
	void Start()
	{
		this.bonusBackImage.enabled = false;

		this.bonusButtonImage.transform.localScale = Vector3.zero;

		this.bonusBackImage.rectTransform.localPosition = new Vector3(62.5f, 0.0f, 0.0f);
		this.bonusBackImage.rectTransform.sizeDelta = new Vector2(0.0f, 0.0f);

		this.bonusExtraBackImage.rectTransform.sizeDelta = new Vector2(0.0f, 0.0f);
		this.bonusExtraImage.rectTransform.sizeDelta = new Vector2(0.0f, 0.0f);
	}

	void OnEnable()
	{
		if (countdownTween != null)
			countdownTween.Play();
	}

	void OnDisable()
	{
		if (countdownTween != null)
			countdownTween.Pause();
	}

	public bool ShowBonus(BonusType type)
	{
		if (City2017ADS.AdsRewardedIsAvailable() || City2017ADS.AdsIsAvailable())
		{
            bonusIsAvaliable = true;
		}
		else
		{
			City2017Stats.SendNewEvent("CornerBonus - Ad - NotAvailable");
            bonusIsAvaliable = false;
            this.Invoke("HideBonusComplete", 2.0f);
		}

		if (!bonusIsAvaliable)
		{
		    return false;
		}

		// Fuel takes precedence: with fuel at 0.2 and condition at 0.1, the bonus is Fuel. Cash is
		// chosen only when both values are at least 0.3. The icons array needs at least three
		// entries, in the order health, fuel, cash.
		if (City2017CarSettings.FuelPercent() < 0.3f)
		{
			this.bonusExtraImage.sprite = icons[1];
			this.bonusType = BonusType.Fuel;

			City2017Stats.SendNewEvent("CornerBonus - Show - Fuel");
		}
		else if (City2017CarSettings.ConditionPercent() < 0.3f)
		{
			this.bonusExtraImage.sprite = icons[0];
			this.bonusType = BonusType.Health;

			City2017Stats.SendNewEvent("CornerBonus - Show - Health");
		}
		else
		{
			this.bonusExtraImage.sprite = icons[2];
			this.bonusType = BonusType.Cash;

			City2017Stats.SendNewEvent("CornerBonus - Show - Cash");
		}

		this.bonusPercentImage.fillAmount = 1.0f;

		this.bonusIsAvaliable = true;

		this.time = this.bonusTime + this.extraTime;
		this.countdownIsActive = true;

		this.bonusButtonImage.transform.localScale = Vector3.zero;
		this.bonusButtonImage.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.8f).SetEase(Ease.OutQuint).SetDelay(displayDelay);
		

		this.bonusBackImage.rectTransform.localPosition = new Vector3(62.5f, 0.0f, 0.0f);
		this.bonusBackImage.rectTransform.sizeDelta = new Vector2(0.0f, 0.0f);

		// The background image stays disabled until this tween actually starts, so nothing is
		// drawn during the displayDelay wait.
		this.bonusBackImage.rectTransform.DOSizeDelta(new Vector2(400.0f, 400.0f), 1.0f).SetEase(Ease.OutQuint).SetDelay(displayDelay).OnStart(this.StartAnimation);
		// A later SetDelay replaces an earlier one, so the delay in effect here is displayDelay.
		this.bonusBackImage.transform.DOLocalMove(new Vector3(0.0f, 0.0f, 0.0f), 1.0f).SetEase(Ease.OutQuint).SetDelay(0.5f).SetDelay(displayDelay);
		this.bonusBackImage.rectTransform.DOSizeDelta(new Vector2(900.0f, 400.0f), 1.0f).SetEase(Ease.OutQuint).SetDelay(0.5f).SetDelay(displayDelay);


		this.bonusExtraBackImage.rectTransform.sizeDelta = new Vector2(0.0f, 0.0f);
		this.bonusExtraBackImage.rectTransform.DOSizeDelta(new Vector2(110.0f, 110.0f), 0.8f).SetEase(Ease.OutQuint).SetDelay(displayDelay + 1.0f);

		this.bonusExtraImage.rectTransform.sizeDelta = new Vector2(0.0f, 0.0f);
		this.bonusExtraImage.rectTransform.DOSizeDelta(new Vector2(110.0f, 110.0f), 0.8f).SetEase(Ease.OutQuint).SetDelay(displayDelay + 1.0f);


		// Drains the fill from 1 to 0 over bonusTime seconds once displayDelay has passed, then
		// closes the bonus.
		countdownTween = this.bonusPercentImage.DOFillAmount(0.0f, this.bonusTime).SetDelay(2.0f).OnComplete(HideBonus).SetDelay(displayDelay);

		return true;
	}

	void StartAnimation()
	{
		this.bonusBackImage.enabled = true;
	}

	/// <summary>
	/// Closing runs in stages. First the extra icon and its back shrink over 0.4 s. Next the back
	/// returns to its 62.5 offset and a 400 square. From 0.9 s, the button and the back shrink to
	/// nothing.
	/// </summary>
	public void HideBonus()
	{
		if (!bonusIsAvaliable)
		{
			return;
		}

		this.countdownIsActive = false;

		this.bonusExtraBackImage.rectTransform.DOSizeDelta(new Vector2(0.0f, 0.0f), 0.4f).SetEase(Ease.OutQuint);
		this.bonusExtraImage.rectTransform.DOSizeDelta(new Vector2(0.0f, 0.0f), 0.4f).SetEase(Ease.OutQuint);

		

		this.bonusBackImage.transform.DOLocalMove(new Vector3(62.5f, 0.0f, 0.0f), 0.5f).SetEase(Ease.OutQuint).SetDelay(0.4f);
		this.bonusBackImage.rectTransform.DOSizeDelta(new Vector2(400.0f, 400.0f), 0.5f).SetEase(Ease.OutQuint).SetDelay(0.4f);

		this.bonusButtonImage.transform.DOScale(new Vector3(0.0f, 0.0f, 1.0f), 0.4f).SetEase(Ease.OutQuint).SetDelay(0.9f);
		this.bonusBackImage.rectTransform.DOSizeDelta(new Vector2(0.0f, 0.0f), 0.4f).SetEase(Ease.OutQuint).SetDelay(0.9f).OnComplete(HideBonusComplete);

		this.bonusIsAvaliable = true;
	}

	/// <summary>
	/// Killing the countdown here stops its OnComplete from calling HideBonus again after the panel
	/// is gone.
	/// </summary>
	public void HideBonusComplete()
	{
		this.bonusBackImage.enabled = false;

		if (countdownTween != null)
			countdownTween.Kill();

		HideComplete();
	}

	public BonusType GetBonusType()
	{
		return this.bonusType;
	}
}
