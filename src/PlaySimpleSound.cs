/*
 * Plays an AnimationSoundSerialized through CharacterSounds, either looped or once. It plays on
 * Start after an optional delay, or whenever playSound is called, and uses audioSource_ when set
 * and this GameObject otherwise.
 */
using UnityEngine;

public class PlaySimpleSound : MonoBehaviour {
	
	public AudioSource audioSource_;
	public bool playOnStart = true;
	public bool playLoop;
	public float playDelay;
	public AnimationSoundSerialized sound;
	
	void Start()
	{
		if(audioSource_ == null) audioSource_ = audioSource_;
		if(playOnStart) {
			// A zero or negative delay plays at once; a positive delay is in seconds.
			if (playDelay <= 0) playSound();
			else Invoke("playSound", playDelay);
		}
	}
	
	public void playSound()
	{
		if (sound != null) {
			if(audioSource_ != null)
			{
				if (playLoop) CharacterSounds.playCustomSoundLoop(sound, audioSource_);
				else CharacterSounds.playCustomSound(sound, audioSource_);
			}
			else
			{
				if (playLoop) CharacterSounds.playCustomSoundLoop(sound, gameObject);
				else CharacterSounds.playCustomSound(sound, gameObject);
			}
		}
	}
	
	public void stopSound()
	{
		// Cancels a delayed playSound that has not fired yet. With no audio source, the whole
		// GameObject is destroyed instead of a source being stopped.
		CancelInvoke();
		if(audioSource_ != null) audioSource_.Stop();
		else  Destroy(gameObject);
	}	
}
