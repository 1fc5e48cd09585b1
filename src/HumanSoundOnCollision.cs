/*
 * Plays a sound when this object collides with something on one of the chosen layers, at most once
 * per minTimeBetweenSounds.
 */
using UnityEngine;
using System.Collections.Generic;

public class HumanSoundOnCollision : MonoBehaviour {

	public List<AudioClip> audioClips;
	public AnimationSoundSerialized soundSerialized;
	public LayerMask soundLayer;

	private float lastSoundTime;
	public float minTimeBetweenSounds = 1.0f;

	// Use this for initialization
	void Start () {
		lastSoundTime = -1.0f;
	}
	
	void OnCollisionEnter (Collision collision)
	{
		int layer = collision.collider.gameObject.layer;

		// Tests the collider's layer bit against the mask. For example, layer 8 checks bit value
		// 256.
		if(((1 << layer) & soundLayer.value) == 0)
			return; 

		// lastSoundTime starts at -1, so with the default 1-second gap, any collision after time 0
		// can play.
		if(lastSoundTime + minTimeBetweenSounds < Time.time)
		{
      	
			lastSoundTime = Time.time;

			// A non-empty audioClips list takes priority over soundSerialized.
			if(audioClips != null && audioClips.Count > 0)
			{
        		AudioClip clip = audioClips[Random.Range(0, audioClips.Count)];
      
				SoundManager.PlayCappedSFX(clip, GAMESounds.CAPPED_ID, SoundManager.Instance.volumeSFX, SoundManager.Instance.pitchSFX, transform.position); 

			}
			else if(soundSerialized != null)
			{
				CharacterSounds.playCustomSound(soundSerialized, transform.position);
			}
   		}


	}

}
