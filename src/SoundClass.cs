using UnityEngine;

/// <summary>
/// Plays the game's sounds from SoundAssets through audio sources on this object. The static
/// calls do nothing while no instance is awake; SetActiveObject makes the sounds follow the player.
/// </summary>
public class SoundClass : MonoBehaviour
{
	public static SoundClass INSTANCE;

	AudioSource effects;
	AudioSource star;
	AudioSource engine;
	AudioSource siren;
	AudioSource waterJet;

	GameObject activeObject;

	void Awake()
	{
		INSTANCE = this;

		effects = gameObject.AddComponent<AudioSource>();
		star = gameObject.AddComponent<AudioSource>();
		engine = gameObject.AddComponent<AudioSource>();
		engine.loop = true;
		siren = gameObject.AddComponent<AudioSource>();
		siren.loop = true;
		waterJet = gameObject.AddComponent<AudioSource>();
		waterJet.loop = true;
	}

	void LateUpdate()
	{
		if(activeObject)
			transform.position = activeObject.transform.position;
	}

	public void SetActiveObject(GameObject target)
	{
		activeObject = target;
	}

	static void PlayOnce(AudioClip clip)
	{
		if(INSTANCE)
			INSTANCE.effects.PlayOneShot(clip);
	}

	/// <summary>
	/// Starts a looping source with the clip unless it is already playing.
	/// </summary>
	static void PlayLoop(AudioSource source, AudioClip clip)
	{
		if(source.isPlaying)
			return;
		source.clip = clip;
		source.Play();
	}

	public static void PlayClick() { PlayOnce(SoundAssets.getClick()); }

	public static void PlayGear() { PlayOnce(SoundAssets.getGear()); }

	/// <summary>
	/// The pitch is raised from 1 by the value, so -0.5, -0.25 and 0 rise with each star.
	/// </summary>
	public static void PlayStar(float pitch)
	{
		if(!INSTANCE)
			return;
		INSTANCE.star.pitch = 1f + pitch;
		INSTANCE.star.PlayOneShot(SoundAssets.getStar());
	}

	public static void PlayNewRec() { PlayOnce(SoundAssets.getNewRec()); }

	public static void PlayCrash() { PlayOnce(SoundAssets.getCrash()); }

	public static void PlayConnect() { PlayOnce(SoundAssets.getConnect()); }

	public static void PlayCarHorn() { PlayOnce(SoundAssets.getCarHorn()); }

	public static void PlayCarDoorClose() { PlayOnce(SoundAssets.getCarDoorClose()); }

	public static void PlayFootStep() { PlayOnce(SoundAssets.getFootStep()); }

	public static void PlayWrenchLong() { PlayOnce(SoundAssets.getWrenchLong()); }

	public static void PlayWrenchMedium() { PlayOnce(SoundAssets.getWrenchMedium()); }

	public static void PlayWrenchShort() { PlayOnce(SoundAssets.getWrenchShort()); }

	public static void PlaySaw() { PlayOnce(SoundAssets.getSaw()); }

	public static void PlayMetalSaw() { PlayOnce(SoundAssets.getMetalSaw()); }

	public static void PlayWaterJet()
	{
		if(INSTANCE)
			PlayLoop(INSTANCE.waterJet, SoundAssets.getwaterJet());
	}

	public static void StopWaterJet()
	{
		if(INSTANCE)
			INSTANCE.waterJet.Stop();
	}

	/// <summary>
	/// Plays the start clip once and runs the idle loop under it; a paused engine starts over.
	/// </summary>
	public static void StartEngine()
	{
		if(!INSTANCE)
			return;
		INSTANCE.effects.PlayOneShot(SoundAssets.getEngineStart());
		INSTANCE.engine.clip = SoundAssets.getEngineIdle();
		INSTANCE.engine.Play();
	}

	public static void StopEngine()
	{
		if(INSTANCE)
			INSTANCE.engine.Stop();
	}

	public static void PauseEngine()
	{
		if(INSTANCE)
			INSTANCE.engine.Pause();
	}

	public static void StartCarSiren()
	{
		if(INSTANCE)
			PlayLoop(INSTANCE.siren, SoundAssets.getCarSiren());
	}

	public static void StopCarSiren()
	{
		if(INSTANCE)
			INSTANCE.siren.Stop();
	}
}
