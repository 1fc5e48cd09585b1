/*
 * Serializable sound settings: a group-name flag and name, a clip list, and flags with min/max
 * bounds for volume and pitch.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AnimationSoundSerialized
{
	public bool useGroup;
	
	public string group;
	
	public List<AudioClip> clips;
	
	public bool randomVolume = false;
	public bool randomPitch = false;

	public float maxVolume = 1.0f;
	public float minVolume = 1.0f;
	
	public float maxPitch = 1.0f;
	public float minPitch = 1.0f;
}
