/*
 * Keeps a UI marker over a world object by projecting that object's position to screen space every
 * frame, through the inside camera when the view is inside the car and the outside camera
 * otherwise.
 */
#pragma warning disable 0219, 0414
using UnityEngine;

public class City2017GuiPin : MonoBehaviour
{

  [SerializeField]
  private Camera outCamera;
  [SerializeField]
  private Camera inCamera;
  [SerializeField]
  private Transform objectTransform;

  void Start()
  {

  }

  void Update()
  {
    if(City2017CameraMenager.CameraInside())
    {
      GetComponent<RectTransform>().position = inCamera.WorldToScreenPoint(objectTransform.position);
    } else
    {
      GetComponent<RectTransform>().position = outCamera.WorldToScreenPoint(objectTransform.position);
    }
  }
}
