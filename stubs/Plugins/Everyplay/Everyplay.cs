// Stand-in for the Everyplay SDK: records nothing, but answers its calls and raises the events they imply (the thumbnail stays blank).
using UnityEngine;

public class Everyplay : MonoBehaviour
{
	public delegate void ReadyForRecordingDelegate(bool enabled);
	public delegate void RecordingStartedDelegate();
	public delegate void RecordingStoppedDelegate();
	public delegate void ThumbnailTextureReadyDelegate(Texture2D texture, bool portrait);

	public static event ReadyForRecordingDelegate ReadyForRecording;
	public static event RecordingStartedDelegate RecordingStarted;
	public static event RecordingStoppedDelegate RecordingStopped;
	public static event ThumbnailTextureReadyDelegate ThumbnailTextureReady;

	static Everyplay current;
	static bool recording;
	static bool paused;
	static Texture2D thumbnailTarget;

	// The SDK's object, made on first use (a new one starts with nothing recorded); it tells that recording is
	// ready when it starts.
	static void Ensure()
	{
		if (current == null)
		{
			recording = paused = false;
			GameObject go = new GameObject("Everyplay");
			current = go.AddComponent<Everyplay>();
			DontDestroyOnLoad(go);
		}
	}

	void Start()
	{
		if (ReadyForRecording != null)
		{
			ReadyForRecording(true);
		}
	}

	/// <summary>
	/// Always true in this stub, whereas Everyplay reports whether the device can record.
	/// </summary>
	public static bool IsRecordingSupported()
	{
		Ensure();
		return true;
	}

	public static bool IsPaused()
	{
		Ensure();
		return paused;
	}

	public static void StartRecording()
	{
		Ensure();
		if (recording)
		{
			return;
		}
		recording = true;
		paused = false;
		Debug.Log("Everyplay.StartRecording");
		if (RecordingStarted != null)
		{
			RecordingStarted();
		}
	}

	public static void StopRecording()
	{
		Ensure();
		if (!recording)
		{
			return;
		}
		recording = false;
		paused = false;
		Debug.Log("Everyplay.StopRecording");
		if (RecordingStopped != null)
		{
			RecordingStopped();
		}
	}

	public static void PauseRecording()
	{
		Ensure();
		paused = recording;
	}

	public static void ResumeRecording()
	{
		Ensure();
		paused = false;
	}

	public static void PlayLastRecording()
	{
		Ensure();
		Debug.Log("Everyplay.PlayLastRecording: the recording is empty");
	}

	public static void SetThumbnailTargetTexture(Texture2D texture)
	{
		Ensure();
		thumbnailTarget = texture;
	}

	public static void TakeThumbnail()
	{
		Ensure();
		if (thumbnailTarget != null && ThumbnailTextureReady != null)
		{
			ThumbnailTextureReady(thumbnailTarget, Screen.height > Screen.width);
		}
	}

	/// <summary>
	/// The limit is ignored here, whereas Everyplay caps the length of each recording by it.
	/// </summary>
	public static void SetMaxRecordingMinutesLength(int minutes)
	{
		Ensure();
	}

	public static void SetDisableSingleCoreDevices(bool disable)
	{
		Ensure();
	}

	public static void ShowWithPath(string path)
	{
		Ensure();
		Debug.Log("Everyplay.ShowWithPath " + path);
	}
}
