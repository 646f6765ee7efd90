/*
 * Slides a phone and a clock model between hidden and shown positions with half-second linear
 * DOTween moves. Each show or hide method takes an optional start delay.
 */
using UnityEngine;
using DG.Tweening;

public class City2017GUI3D : MonoBehaviour
{
    [SerializeField] private GameObject phone = null;
    [SerializeField] private GameObject clocks = null;

    void Start()
    {
        // The phone is parked above the screen by an amount scaled to its height. On a 1080-pixel
        // screen that is 155*1080/540 = 310, so y = 1390, and showing it moves it down to y =
        // 1080.
        phone.transform.position = new Vector3(0f, Screen.height + 155f * Screen.height / 540f, 0f);
        // The clocks start at the local position HideClocks uses, so they begin hidden.
        clocks.transform.localPosition = new Vector3(0f, -0.23f, 0.286f);
    }

    void Update()
    {
        
    }

    public void ShowGUI()
    {
        ShowClocks();
        ShowPhone();
    }

    public void ShowPhone(float delay = 0f)
    {
        Debug.Log("Phone" + phone.transform.position);
        phone.transform.DOMove(new Vector3(0, Screen.height, 0), 0.5f).SetEase(Ease.Linear).SetDelay(delay);
    }

    public void ShowClocks(float delay = 0f)
    {
        clocks.transform.DOLocalMove(new Vector3(0, -0.148f, 0.286f), 0.5f).SetEase(Ease.Linear).SetDelay(delay);
    }

    public void HideGUI()
    {
        HideClocks();
        HidePhone();
    }

    public void HidePhone(float delay = 0f)
    {
        phone.transform.DOMove(new Vector3(0, Screen.height + 155f * Screen.height / 540f, 0), 0.5f).SetEase(Ease.Linear).SetDelay(delay);
    }

    public void HideClocks(float delay = 0f)
    {
        clocks.transform.DOLocalMove(new Vector3(0, -0.23f, 0.286f), 0.5f).SetEase(Ease.Linear).SetDelay(delay);
    }
}
