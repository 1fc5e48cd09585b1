/*
 * Gives characters randomly timed ambient sounds, and offers shared static helpers that play an
 * AnimationSoundSerialized through SoundManager. Start schedules playSoundInvoke once when
 * playRegularSound is set. From then on, each call reschedules itself with a new period. Every
 * helper works the same way. It rolls a volume and a pitch inside the asset's min/max range, or
 * uses the max values when randomness is off. It then plays either a clip loaded from a named
 * group or a random clip from the asset's list. The overloads differ only in where the sound
 * plays, whether it loops, and whether the global SFX volume and pitch scale the values.
 */
using UnityEngine;

public class CharacterSounds : MonoBehaviour {

	public bool randomSoundFrequency = true;
	public float minPeriodBetweenSounds = 10.0f;
	public float maxPeriodBetweenSounds = 20.0f;

	public AnimationSoundSerialized regularSounds;
	public bool playRegularSound;

	private Transform transform_;

	public bool requireActiveGameplay = true;

	// Use this for initialization
	void Start () {
	
		transform_ = transform;

		if(playRegularSound)
		{
			// The period is max minus a random share of the range, so it falls between min and
			// max. For example, with min 10, max 20 and Random.value 0.25, the period is 20 -
			// 0.25*10 = 17.5 seconds. With randomSoundFrequency off, the period is always max.
			float period = maxPeriodBetweenSounds;
	
			if(randomSoundFrequency)
			{
				period -= Random.value * (maxPeriodBetweenSounds-minPeriodBetweenSounds);
	
			}

			// Starts the chain. Nothing is scheduled unless playRegularSound is true when Start
			// runs.
			Invoke("playSoundInvoke", period);
		}
	}
	
	/// <summary>
	/// Reschedules itself on every call, whether or not a sound played, so once started the chain
	/// keeps going. The gameplay check only decides whether this round is audible.
	/// </summary>
	public void playSoundInvoke()
	{
		// Plays only when the scene is initialized and no cinematic is running. Clearing
		// requireActiveGameplay skips both checks.
		if((GameState.Instance.initializedScene && !GameState.Instance.cinematicAcive) || !requireActiveGameplay)
		{
			playCustomSound(regularSounds, transform_.position);
		}

		float period = maxPeriodBetweenSounds;

		if(randomSoundFrequency)
		{
			period -= Random.value * (maxPeriodBetweenSounds-minPeriodBetweenSounds);

		}
		
		Invoke("playSoundInvoke", period);
	}

	/// <summary>
	/// Plays an AnimationSoundSerialized at specific position
	/// </summary>
	public static void playCustomSound(AnimationSoundSerialized sound, Vector3 soundPosition)
	{		
		// The default is the max values. When random is enabled, each value is min +
		// Random.value*(max-min). For example, min 0.5, max 1.0 and Random.value 0.4 give 0.7.
		float volume = sound.maxVolume;
		float pitch = sound.maxPitch;

		if(sound.randomVolume)
			volume = sound.minVolume + Random.value * (sound.maxVolume - sound.minVolume);

		if(sound.randomPitch)
			pitch = sound.minPitch + Random.value * (sound.maxPitch - sound.minPitch);

		// When useGroup is set but the group name is null or empty, nothing plays. The clip list
		// is not used as a fallback.
		if(sound.useGroup)
		{
			if(sound.group != null && sound.group != string.Empty)
			{
				// The positional and GameObject overloads scale the rolled values by the global
				// SFX volume and pitch. All sounds share GAMESounds.CAPPED_ID.
				SoundManager.PlayCappedSFX(SoundManager.LoadFromGroup(sound.group),
				                                 GAMESounds.CAPPED_ID, SoundManager.GetVolumeSFX() * volume, SoundManager.GetPitchSFX() * pitch, soundPosition);
			}
		}
		else if(sound.clips != null && sound.clips.Count > 0)
		{
			// The integer Random.Range excludes its upper bound, so any index from 0 to Count-1
			// can be picked.
			AudioClip clip = sound.clips[Random.Range(0, sound.clips.Count)];

			SoundManager.PlayCappedSFX(clip,
			                    GAMESounds.CAPPED_ID, SoundManager.GetVolumeSFX() * volume, SoundManager.GetPitchSFX() * pitch, soundPosition);
		}	
	}
	
	/// <summary>
	/// Plays an AnimationSoundSerialized
	/// </summary>
	public static void playCustomSound(AnimationSoundSerialized sound, GameObject go)
	{		
		float volume = sound.maxVolume;
		float pitch = sound.maxPitch;

		if(sound.randomVolume)
			volume = sound.minVolume + Random.value * (sound.maxVolume - sound.minVolume);

		if(sound.randomPitch)
			pitch = sound.minPitch + Random.value * (sound.maxPitch - sound.minPitch);


		if(sound.useGroup)
		{
			if(sound.group != null && sound.group != string.Empty)
			{
				SoundManager.PlaySFX(go, SoundManager.LoadFromGroup(sound.group), false, 0, SoundManager.GetVolumeSFX() * volume, SoundManager.GetPitchSFX() * pitch); 
			}
		}
		else if(sound.clips != null && sound.clips.Count > 0)
		{
			AudioClip clip = sound.clips[Random.Range(0, sound.clips.Count)];
			SoundManager.PlaySFX(go, clip, false, 0, SoundManager.GetVolumeSFX() * volume, SoundManager.GetPitchSFX() * pitch); 
		}	
	}
	
	
	
	/// <summary>
	/// Plays an AnimationSoundSerialized
	/// </summary>
	public static void playCustomSound(AnimationSoundSerialized sound, AudioSource audioSource_)
	{		
		float volume = sound.maxVolume;
		float pitch = sound.maxPitch;

		if(sound.randomVolume)
			volume = sound.minVolume + Random.value * (sound.maxVolume - sound.minVolume);

		if(sound.randomPitch)
			pitch = sound.minPitch + Random.value * (sound.maxPitch - sound.minPitch);

		if(sound.useGroup)
		{
			if(sound.group != null && sound.group != string.Empty)
			{
				// Unlike the positional and GameObject overloads, the AudioSource overload passes
				// the rolled volume and pitch unscaled by the global SFX settings.
				SoundManager.PlaySFX(audioSource_, SoundManager.LoadFromGroup(sound.group), 
				                     false, 0.0f, volume, pitch);
			}
		}
		else if(sound.clips != null && sound.clips.Count > 0)
		{
			AudioClip clip = sound.clips[Random.Range(0, sound.clips.Count)];
			SoundManager.PlaySFX(audioSource_, clip, false, 0, volume, pitch); 
		}	
	}	
	
	
	/// <summary>
	/// The looping variants pass true as the loop flag. They also use unscaled volume and pitch,
	/// with the same group-over-clips choice as the one-shot helpers.
	/// </summary>
	public static void playCustomSoundLoop(AnimationSoundSerialized sound, AudioSource audioSource_)
	{		
		float volume = sound.maxVolume;
		float pitch = sound.maxPitch;

		if(sound.randomVolume)
			volume = sound.minVolume + Random.value * (sound.maxVolume - sound.minVolume);
		
		if(sound.randomPitch)
			pitch = sound.minPitch + Random.value * (sound.maxPitch - sound.minPitch);

		if(sound.useGroup)
		{
			if(sound.group != null && sound.group != string.Empty)
			{
				SoundManager.PlaySFXLoop(audioSource_, 
				                 SoundManager.LoadFromGroup(sound.group), 
				                 true, volume, pitch);
			}
		}
		else if(sound.clips != null && sound.clips.Count > 0)
		{
			AudioClip clip = sound.clips[Random.Range(0, sound.clips.Count)];
			
			SoundManager.PlaySFXLoop(audioSource_, 
			                 clip, 
			                 true, volume, pitch);
		}	
	}
	
	/// <summary>
	/// Plays an AnimationSoundSerialized in a loop
	/// </summary>
	public static void playCustomSoundLoop(AnimationSoundSerialized sound, GameObject go)
	{		
		float volume = sound.maxVolume;
		float pitch = sound.maxPitch;

		if(sound.randomVolume)
			volume = sound.minVolume + Random.value * (sound.maxVolume - sound.minVolume);
		
		if(sound.randomPitch)
			pitch = sound.minPitch + Random.value * (sound.maxPitch - sound.minPitch);

		if(sound.useGroup)
		{
			if(sound.group != null && sound.group != string.Empty)
			{
				SoundManager.PlaySFXLoop(go, 
				                     SoundManager.LoadFromGroup(sound.group), 
				                     true, volume, pitch);
			}
		}
		else if(sound.clips != null && sound.clips.Count > 0)
		{
			AudioClip clip = sound.clips[Random.Range(0, sound.clips.Count)];

			SoundManager.PlaySFXLoop(go, 
			                 clip, 
			                 true, volume, pitch);
		}	
	}


}
