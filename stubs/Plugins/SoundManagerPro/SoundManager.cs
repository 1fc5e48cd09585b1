// Stand-in for SoundManagerPro's SoundManager (antiLunchBox): no audio output; keeps the SFX volume, pitch and mute and the music pitch, plays clips onto AudioSources and records what was played.
using System.Collections.Generic;
using UnityEngine;

public enum SoundDuckingSetting
{
	DoNotDuck
}

public class SoundManager : MonoBehaviour
{
	public delegate void SongCallBack();

	static SoundManager instance;

	public float volumeSFX = 1f;
	public float pitchSFX = 1f;
	public bool mutedSFX;
	public float pitchMusic = 1f;

	/// <summary>
	/// The SFX clips known by name, and the named groups LoadFromGroup picks from.
	/// </summary>
	public List<AudioClip> storedSFXs = new List<AudioClip>();
	public Dictionary<string, List<AudioClip>> sfxGroups = new Dictionary<string, List<AudioClip>>();

	/// <summary>
	/// Names of the clips played, in order (a missing clip is not recorded).
	/// </summary>
	public List<string> playedSFX = new List<string>();

	public static SoundManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<SoundManager>();
				if (instance == null)
				{
					GameObject go = new GameObject("SoundManager");
					DontDestroyOnLoad(go);
					instance = go.AddComponent<SoundManager>();
				}
			}
			return instance;
		}
	}

	public static float GetVolumeSFX()
	{
		return Instance.volumeSFX;
	}

	public static float GetPitchSFX()
	{
		return Instance.pitchSFX;
	}

	public static float GetPitch()
	{
		return Instance.pitchMusic;
	}

	public static void SetPitch(float pitch)
	{
		Instance.pitchMusic = pitch;
	}

	public static void MuteSFX(bool mute)
	{
		Instance.mutedSFX = mute;
	}

	/// <summary>
	/// No music plays here.
	/// </summary>
	public static void StopMusic()
	{
	}

	/// <summary>
	/// A random clip of the named group, or null (with a warning) when there is no such group.
	/// </summary>
	public static AudioClip LoadFromGroup(string group)
	{
		List<AudioClip> clips;
		if (group == null || !Instance.sfxGroups.TryGetValue(group, out clips) || clips.Count == 0)
		{
			Debug.LogWarning("SoundManager: no SFX group " + group);
			return null;
		}
		return clips[Random.Range(0, clips.Count)];
	}

	static AudioClip Find(string clipName)
	{
		AudioClip clip = Instance.storedSFXs.Find(c => c != null && c.name == clipName);
		if (clip == null)
		{
			Debug.LogWarning("SoundManager: no SFX named " + clipName);
		}
		return clip;
	}

	static void Record(AudioClip clip)
	{
		if (clip != null && !Instance.mutedSFX)
		{
			Instance.playedSFX.Add(clip.name);
		}
	}

	static void PlayOn(AudioSource source, AudioClip clip, bool looping, float volume, float pitch)
	{
		if (source == null || clip == null)
		{
			return;
		}
		// float.MaxValue stands for the manager's own SFX volume or pitch.
		if (volume == float.MaxValue)
		{
			volume = Instance.volumeSFX;
		}
		if (pitch == float.MaxValue)
		{
			pitch = Instance.pitchSFX;
		}
		source.clip = clip;
		source.loop = looping;
		source.volume = volume;
		source.pitch = pitch;
		source.mute = Instance.mutedSFX;
		source.Play();
		Record(clip);
	}

	public static void PlaySFX(string clipName)
	{
		Record(Find(clipName));
	}

	public static void PlaySFX(string clipName, bool looping, float delay, float volume, float pitch, Vector3 location, SongCallBack runOnEndFunction, SoundDuckingSetting duckingSetting, float duckVolume, float duckPitch)
	{
		Record(Find(clipName));
	}

	public static void PlaySFX(AudioSource source, AudioClip clip, bool looping, float delay, float volume, float pitch = float.MaxValue)
	{
		PlayOn(source, clip, looping, volume, pitch);
	}

	public static void PlaySFX(GameObject go, AudioClip clip, bool looping, float delay, float volume, float pitch)
	{
		if (go == null)
		{
			return;
		}
		AudioSource source = go.GetComponent<AudioSource>();
		if (source == null)
		{
			source = go.AddComponent<AudioSource>();
		}
		PlayOn(source, clip, looping, volume, pitch);
	}

	public static void PlaySFXLoop(AudioSource source, AudioClip clip, bool tillDestroy, float volume, float pitch)
	{
		PlayOn(source, clip, true, volume, pitch);
	}

	public static void PlaySFXLoop(GameObject go, AudioClip clip, bool tillDestroy, float volume, float pitch)
	{
		PlaySFX(go, clip, true, 0f, volume, pitch);
	}

	/// <summary>
	/// Capped SFX share a cap id that limits how many play at once; with no playback time here each plays alone.
	/// </summary>
	public static void PlayCappedSFX(AudioClip clip, string cappedID, float volume, float pitch, Vector3 location = default(Vector3))
	{
		Record(clip);
	}

	public static void PlayCappedSFX(string clipName, string cappedID, float volume, float pitch, Vector3 location = default(Vector3))
	{
		Record(Find(clipName));
	}

	public static void StopSFXObject(AudioSource source)
	{
		if (source != null)
		{
			source.Stop();
		}
	}
}
