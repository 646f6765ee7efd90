/*
 * A dialog that Start hides and Show activates; Close raises oppsScreenHide before deactivating,
 * so listeners run while the dialog is still active.
 */
using UnityEngine;

public class City2017GuiCarShopOpps : MonoBehaviour
{
    [SerializeField]
    private GameObject backImage;
    [SerializeField]
    private GameObject panel;
    [SerializeField]
    private GameObject okButton;

    public event City2017GuiCarShopOpps.noMoneyOppsDelegate oppsScreenHide;

    private void Start()
    {
        this.gameObject.SetActive(false);
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void Close()
    {
        this.oppsScreenHide();
        this.gameObject.SetActive(false);
    }

    public delegate void noMoneyOppsDelegate();
}
