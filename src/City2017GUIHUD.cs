/*
 * Drives the in-game HUD. Show slides the left and right button groups in from off-screen and
 * swaps the arrow buttons for a wheel when the player steers with a wheel. The speed-limit button
 * toggles the car's limiter and keeps its icon in step. Ticket requests are passed straight to the
 * ticket component.
 */
#pragma warning disable 0219, 0414
using UnityEngine;
using DG.Tweening;

public class City2017GUIHUD : MonoBehaviour
{
  [SerializeField]
  private City2017GUITicket ticket;
  [SerializeField]
  private Sprite speedLimitOn;
  [SerializeField]
  private Sprite speedLimitOff;
  [SerializeField]
  private UnityEngine.UI.Image speedLimit;
  [SerializeField]
  private GameObject leftButtons;
  [SerializeField]
  private GameObject rightButtons;
  [SerializeField]
  private GameObject leftButton;
  [SerializeField]
  private GameObject rightButton;
  [SerializeField]
  private GameObject wheel;
  [SerializeField]
  private GameObject bonus;
  /// <summary>
  /// The resting and hidden positions are recomputed on every Show.
  /// </summary>
  private Vector3 leftPosition;
  private Vector3 leftPositionHide;
  private Vector3 rightPosition;
  private Vector3 rightPositionHide;

  void Start()
  {
    // Toggles the limiter once at start and shows the "off" icon. SpeedLimitClick later sets the
    // icon from the actual state.
    City2017CarSettings.ChangeSpeedLimit();
    speedLimit.sprite = speedLimitOff;
    gameObject.SetActive(false);
  }

  public void Show(City2017UserSteeringType steeringType)
  {
    // The resting position is whatever the groups hold when Show is called, so calling it during a
    // slide takes a mid-tween position as the rest.
    leftPosition = new Vector3(leftButtons.GetComponent<RectTransform>().localPosition.x, leftButtons.GetComponent<RectTransform>().localPosition.y, leftButtons.GetComponent<RectTransform>().localPosition.z);
    rightPosition = new Vector3(rightButtons.GetComponent<RectTransform>().localPosition.x, rightButtons.GetComponent<RectTransform>().localPosition.y, rightButtons.GetComponent<RectTransform>().localPosition.z);
    // Hidden offsets scale with screen width from a 960-wide layout. At a width of 1920, left
    // moves 630 and right moves 512.
    leftPositionHide = new Vector3(leftPosition.x - 315f*UnityEngine.Screen.currentResolution.width/960f, leftPosition.y, leftPosition.z);
    rightPositionHide = new Vector3(rightPosition.x + 256f*UnityEngine.Screen.currentResolution.width/960f, rightPosition.y, rightPosition.z);

    leftButtons.GetComponent<RectTransform>().localPosition = leftPositionHide;
    rightButtons.GetComponent<RectTransform>().localPosition = rightPositionHide;
    // Only wheel steering changes the controls. Other types leave the buttons and wheel as they
    // already are.
    if(steeringType == City2017UserSteeringType.Wheel)
    {
      leftButton.SetActive(false);
      rightButton.SetActive(false);
      wheel.SetActive(true);
    }

    // The HUD is activated before the tweens are started. Both groups slide back to rest after a
    // 0.5 s delay.
    gameObject.SetActive(true);

    leftButtons.GetComponent<RectTransform>().DOLocalMove(leftPosition, 0.5f, false).SetDelay(0.5f).SetEase(Ease.OutQuint);
    rightButtons.GetComponent<RectTransform>().DOLocalMove(rightPosition, 0.5f, false).SetDelay(0.5f).SetEase(Ease.OutQuint);
  }

  public void SpeedLimitClick()
  {
    City2017CarSettings.ChangeSpeedLimit();

    City2017Stats.SendNewEvent("HUD - SpeedLimit - Press");

    // The icon follows the state read after the toggle, not the state before it.
    if(City2017CarSettings.IsSpeedLimit())
    {
      speedLimit.sprite = speedLimitOn;
      City2017Stats.SendNewEvent("HUD - SpeedLimit - On");
    }
    else
    {
      City2017Stats.SendNewEvent("HUD - SpeedLimit - Off");
      speedLimit.sprite = speedLimitOff;
    }
  }


	public void ShowTicket(float price, string text)
	{
	  ticket.ShowTicket(price, text);
	}

}
