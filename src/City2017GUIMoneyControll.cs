/*
 * Thin wrappers let UI buttons add, spend or reset wallet money through City2017DataStore.
 * ShowHideButtons shows or hides the button group, which starts hidden.
 */
#pragma warning disable 0219, 0414
using UnityEngine;

public class City2017GUIMoneyControll : MonoBehaviour
{

  [SerializeField]
  private GameObject buttons;


  void Start ()
  {
    HideButtons();
  }

  public void AddMoney(float money)
  {
    City2017DataStore.AddMoney(money);
  }

  public void SpendMoney(float money)
  {
    City2017DataStore.SpendMoney(money);
  }

  public void ResetMoney()
  {
    City2017DataStore.ResetMoney();
  }

  public void ShowHideButtons ()
  {
    // The legacy active property reads the group's own active flag, so the toggle flips whatever
    // state the group is in.
    if(buttons.active)
    {
      HideButtons();
    } else
    {
      ShowButtons();
    }
  }

  public void ShowButtons ()
  {
    buttons.active = true;
  }

  public void HideButtons ()
  {
    buttons.active = false;
  }

}
