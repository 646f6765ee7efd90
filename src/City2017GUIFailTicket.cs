/*
 * Shows a timed failure ticket for a City2017FailType. ShowTicket sets the message and icon,
 * enables the canvas and animates the ticket in. Coroutines started by name then fade the text in
 * at 0.75 s and fade everything out from 2.5 s, and HideComplete disables the canvas 1.75 s later,
 * about 4.25 s after the call. A type matching none of the three cases keeps the previous text and
 * icon.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class City2017GUIFailTicket : MonoBehaviour {

	[SerializeField] private Image bonusBackImage;
	[SerializeField] private Image bonusButtonImage;
	[SerializeField] private Sprite damagedIcon;
	[SerializeField] private Sprite gasIcon;
	[SerializeField] private Sprite timeIcon;
	[SerializeField] private Text captionText;
	[SerializeField] private Text ticketText;

	void Start () {
		// The canvas starts hidden, and only ShowTicket turns it on.
		GetComponent<Canvas> ().enabled = false;
	}
	
	void Update () {
	
	}

	public void ShowTicket (City2017FailType type) {
		if (type == City2017FailType.Damaged) {
			ticketText.text = "CAR DEMAGED";
			bonusButtonImage.sprite = damagedIcon;
		}

		if (type == City2017FailType.Gas) {
			ticketText.text = "OUT OF GAS";
			bonusButtonImage.sprite = gasIcon;
		}

		if (type == City2017FailType.Time) {
			ticketText.text = "OUT OF TIME";
			bonusButtonImage.sprite = timeIcon;
		}

		GetComponent<Canvas> ().enabled = true;

		// Zero-duration cross-fades set alpha at once, so the texts stay invisible until ShowText
		// fades them in.
		ticketText.CrossFadeAlpha (0, 0, false);
		captionText.CrossFadeAlpha (0, 0, false);

		// Collapsing the x scale to 0 makes the ticket open horizontally after a 0.5 s delay.
		transform.localScale = new Vector3 (0f, 1f, 1f);
		transform.DOScale (new Vector3 (1f, 1f, 1f), 0.4f).SetEase (Ease.OutQuint).SetDelay (0.5f);

		bonusBackImage.CrossFadeAlpha (1, 0, false);
		bonusButtonImage.CrossFadeAlpha (1, 0, false);
		bonusButtonImage.rectTransform.sizeDelta = new Vector2 (0f, 0f);
		// The icon grows from zero to its fixed size starting 0.75 s in, together with the text
		// fade-in.
		bonusButtonImage.rectTransform.DOSizeDelta (new Vector2 (77.80f, 80.1f), 0.5f).SetEase (Ease.OutQuint).SetDelay (0.75f);

		// Both coroutines start together, so Hide's 2.5 s wait is measured from this call and not
		// from the end of ShowText.
		StartCoroutine ("ShowText");
		StartCoroutine ("Hide");
	}

	IEnumerator ShowText () {
		yield return new WaitForSeconds (0.75f);
		ticketText.CrossFadeAlpha (1, 0.25f, false);
		captionText.CrossFadeAlpha (1, 0.25f, false);
	}
		
	IEnumerator Hide () {
		yield return new WaitForSeconds (2.5f);
		ticketText.CrossFadeAlpha (0, 0.25f, false);
		captionText.CrossFadeAlpha (0, 0.25f, false);

		bonusBackImage.CrossFadeAlpha (0, 0.25f, false);
		bonusButtonImage.CrossFadeAlpha (0, 0.25f, false);

		// Waits for the 0.25 s fades plus extra time before the canvas is turned off.
		StartCoroutine ("HideComplete");
	}
	
	IEnumerator HideComplete () {
		yield return new WaitForSeconds (1.75f);
		GetComponent<Canvas> ().enabled = false;
	}
}
