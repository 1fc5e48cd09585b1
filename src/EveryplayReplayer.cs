using UnityEngine;
using System.Collections;

/// <summary>
/// The level's replay frame: registers with EveryplayController and starts the level's recording,
/// then at the end screen stops it and shows the thumbnail in the chosen frame.
/// </summary>
public class EveryplayReplayer : MonoBehaviour
{
	public EPFrame[] frames;
	public EPFrame frame;

	/// <summary>
	/// Seconds the end screen waits for the thumbnail before showing the frame without it.
	/// </summary>
	public float thumbnailTimeout = 2f;

	void Start()
	{
		EveryplayController.Instance.setReplayer(this);
		EveryplayController.Instance.tryToStartRecordingWithRandomThumbnail();
	}

	/// <summary>
	/// Picks which of the frames shows the replay; an index outside the list keeps the current one.
	/// </summary>
	public void setDefaultFrame(int index)
	{
		if (frames != null && index >= 0 && index < frames.Length)
		{
			frame = frames[index];
		}
	}

	public void hideReplayer()
	{
		StopCoroutine("showFrame");
		if (frame != null)
		{
			frame.hidePlayer();
		}
	}

	public void startStopCoroutine()
	{
		StartCoroutine("stopRecording");
	}

	/// <summary>
	/// Stops the recording one frame later, once the end screen is up.
	/// </summary>
	IEnumerator stopRecording()
	{
		yield return null;
		EveryplayController.Instance.stopRecording();
	}

	public void startShowFrameCoroutine()
	{
		StartCoroutine("showFrame");
	}

	IEnumerator showFrame()
	{
		float startTime = Time.realtimeSinceStartup;
		while (EveryplayController.Instance.getThumbnail() == null && Time.realtimeSinceStartup < startTime + thumbnailTimeout)
		{
			yield return null;
		}
		if (frame != null)
		{
			frame.showPlayerWithTexture(EveryplayController.Instance.getThumbnail(), true);
		}
	}
}
