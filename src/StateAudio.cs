using UnityEngine;

/// <summary>
/// The sound an NPC makes in one AI state. NPC_AI plays it on entering the state: once, every
/// defaultFrequency seconds, or at random gaps between minFrequency and maxFrequency.
/// </summary>
[System.Serializable]
public class StateAudio
{
	public bool playAudio;
	public bool playRepeatedly;
	public bool playInRandomFrequency;

	public float defaultFrequency = 1f;
	public float minFrequency = 1f;
	public float maxFrequency = 3f;

	public AnimationSoundSerialized sound;

	/// <summary>
	/// Plays through the NPC's own audio source. Nothing plays without a sound set.
	/// </summary>
	public void playStateAudio(AudioSource audioSource)
	{
		if (sound != null)
		{
			CharacterSounds.playCustomSound(sound, audioSource);
		}
	}

	/// <summary>
	/// Plays at a point in the world, for NPCs that have no audio source.
	/// </summary>
	public void playStateAudio(Vector3 position)
	{
		if (sound != null)
		{
			CharacterSounds.playCustomSound(sound, position);
		}
	}
}
