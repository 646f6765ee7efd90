using UnityEngine;

/*
 * Məxsusi səsləri əxz edərkən
 */

public class SoundAssets : MonoBehaviour {

	static AudioClip engineStart = null;
	static AudioClip engineIdle = null;
	static AudioClip crash = null;
	
	static AudioClip connect = null;
	
	static AudioClip gear = null;
	
	static AudioClip star = null;
	static AudioClip newRec = null;
	static AudioClip click = null;
	static AudioClip lion = null;
	static AudioClip lion1 = null;
	static AudioClip clientCrash = null;
	
	static AudioClip carDoorClose = null;
	static AudioClip carHorn = null;
	static AudioClip carSiren = null;
	static AudioClip footStep = null;
	
	static AudioClip fireExtinguisher = null;
	static AudioClip waterJet = null;
	static AudioClip metalSaw = null;
	static AudioClip saw = null;
	static AudioClip wrenchLong = null;
	static AudioClip wrenchMedium = null;
	static AudioClip wrenchShort = null;
	public static AudioClip getEngineStart() {
		// Use this for initialization
		if (!engineStart) {
			// Resources.Load returns null when the path is not under a Resources folder; the as
			// cast also yields null for a non-AudioClip asset.
			engineStart = Resources.Load("Audio/engine_start") as AudioClip;
		}
		return engineStart;
	}
	 
	public static AudioClip getEngineIdle() {
		// Use this for initialization
		if (!engineIdle) {
			// The clip file is engine_idle_2, not engine_idle.
			engineIdle = Resources.Load("Audio/engine_idle_2") as AudioClip;
		}
		return engineIdle;
	}
	
	public static AudioClip getCrash() {
		// Use this for initialization
		if (!crash) {
			// Plain crash uses crash1; getClientCrash uses crash2.
			crash = Resources.Load("Audio/crash1") as AudioClip;
		}
		return crash;
	}
	
	public static AudioClip getConnect() {
		// Use this for initialization
		if (!connect) {
			connect = Resources.Load("Audio/connect") as AudioClip;
		}
		return connect;
	}
	
	public static AudioClip getGear() {
		// Use this for initialization
		if (!gear) {
			gear = Resources.Load("Audio/gear") as AudioClip;
		}
		return gear;
	}
	
	public static AudioClip getStar() {
		// Use this for initialization
		if (!star) {
			star = Resources.Load("Audio/star") as AudioClip;
		}
		return star;
	}
	
	public static AudioClip getNewRec() {
		// Use this for initialization
		if (!newRec) {
			newRec = Resources.Load("Audio/new_rec") as AudioClip;
		}
		return newRec;
	}
	
	public static AudioClip getClick() {
		// Use this for initialization
		if (!click) {
			click = Resources.Load("Audio/click") as AudioClip;
		}
		return click;
	}
	
	public static AudioClip getLion() {
		// Use this for initialization
		if (!lion) {
			lion = Resources.Load("Audio/lion") as AudioClip;
		}
		return lion;
	}
	
	public static AudioClip getLion1() {
		// Use this for initialization
		if (!lion1) {
			lion1 = Resources.Load("Audio/lion1") as AudioClip;
		}
		return lion1;
	}
	
	public static AudioClip getClientCrash() {
		// Use this for initialization
		if (!clientCrash) {
			clientCrash = Resources.Load("Audio/crash2") as AudioClip;
		}
		return clientCrash;
	}
	
	public static AudioClip getCarDoorClose() {
		// Use this for initialization
		if (!carDoorClose) {
			carDoorClose = Resources.Load("Audio/carDoorClose") as AudioClip;
		}
		return carDoorClose;
	}
	
	public static AudioClip getCarHorn() {
		// Use this for initialization
		if (!carHorn) {
			carHorn = Resources.Load("Audio/horn") as AudioClip;
		}
		return carHorn;
	}
	
	public static AudioClip getCarSiren() {
		// Use this for initialization
		if (!carSiren) {
			// Siren is loaded from the police clip.
			carSiren = Resources.Load("Audio/police") as AudioClip;
		}
		return carSiren;
	}
	
	public static AudioClip getFootStep() {
		// Use this for initialization
		if (!footStep) {
			footStep = Resources.Load("Audio/footStep") as AudioClip;
		}
		return footStep;
	}
	
	//Fireman
	public static AudioClip getFireExtinguisher() {
		// Use this for initialization
		if (!fireExtinguisher) {
			fireExtinguisher = Resources.Load("Audio/fire/fire-extinguisher-3.5sec") as AudioClip;
		}
		return fireExtinguisher;
	}
	
	public static AudioClip getwaterJet() {
		// Use this for initialization
		if (!waterJet) {
			waterJet = Resources.Load("Audio/fire/water-jet-loop") as AudioClip;
		}
		return waterJet;
	}
	
	public static AudioClip getMetalSaw() {
		// Use this for initialization
		if (!metalSaw) {
			metalSaw = Resources.Load("Audio/fire/metal-saw-7sec") as AudioClip;
		}
		return metalSaw;
	}
	
	public static AudioClip getSaw() {
		// Use this for initialization
		if (!saw) {
			saw = Resources.Load("Audio/fire/chainsaw-3s") as AudioClip;
		}
		return saw;
	}
	
	public static AudioClip getWrenchLong() {
		// Use this for initialization
		if (!wrenchLong) {
			wrenchLong = Resources.Load("Audio/fire/wrench-long") as AudioClip;
		}
		return wrenchLong;
	}
	
	public static AudioClip getWrenchMedium() {
		// Use this for initialization
		if (!wrenchMedium) {
			wrenchMedium = Resources.Load("Audio/fire/wrench-medium") as AudioClip;
		}
		return wrenchMedium;
	}
	
	public static AudioClip getWrenchShort() {
		// Use this for initialization
		if (!wrenchShort) {
			wrenchShort = Resources.Load("Audio/fire/wrench-short") as AudioClip;
		}
		return wrenchShort;
	}
}
