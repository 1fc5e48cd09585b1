using UnityEngine;
using System.Collections;

/// <summary>
/// Captures the screen at the end of the frame and keeps the most recent capture for sharing.
/// </summary>
public class ScreenShotController : MonoBehaviour
{
	private static ScreenShotController instance;

	private Texture2D recentScreenShot;

	/// <summary>
	/// The one in the scene, else a new one; kept across scene loads.
	/// </summary>
	public static ScreenShotController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<ScreenShotController>();
				if (instance == null)
				{
					instance = new GameObject("ScreenShotController").AddComponent<ScreenShotController>();
				}
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}

	/// <summary>
	/// The capture is ready after the current frame is drawn, so a caller reads it later.
	/// </summary>
	public void captureScreenShot()
	{
		StartCoroutine(capture());
	}

	IEnumerator capture()
	{
		yield return new WaitForEndOfFrame();
		Texture2D shot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		shot.Apply();
		recentScreenShot = shot;
	}

	/// <summary>
	/// Null until a capture has finished.
	/// </summary>
	public Texture2D getRecentScreenShot()
	{
		return recentScreenShot;
	}
}
