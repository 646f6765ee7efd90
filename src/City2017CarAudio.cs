/*
 * Plays the car's door sounds and horn. The door clips are not restarted while already playing,
 * and the horn is logged to stats and played through City2017SoundManager.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class City2017CarAudio : MonoBehaviour {

	[SerializeField]
	private AudioSource openDoorAudioClip;
	[SerializeField]
	private AudioSource closeDoorAudioClip;

	void Start () {

	}
	
	void Update () {
		
	}

	public void PlayOpenDoor() {
		if(!openDoorAudioClip.isPlaying) {
			openDoorAudioClip.Play();
		}
	}

	public void PlayCloseDoor() {
		if(!closeDoorAudioClip.isPlaying) {
			closeDoorAudioClip.Play();
		}
	}

	public void PlayHorn() {
		City2017Stats.SendNewEvent("HUD - Horn - Press");
		City2017SoundManager.PlayCarHorn();
	}
}
