/*
 * Shares a screenshot through the Android share intent: nativeShareScreenshot stores the title and
 * message and asks ScreenShotController to capture, then a coroutine waits two real-time seconds
 * before sharing the most recent capture.
 */
using System.Collections;
using UnityEngine;

public class ShareController : MonoBehaviour {

	static ShareController instance;
    private string title = "Dog Simulator 2015";
    private string message = string.Empty;
	
	/// <summary>
	/// Lazily finds the scene's ShareController and keeps its object across scene loads.
	/// </summary>
	public static ShareController Instance {
		get {	
			if (instance == null) {	
				instance = FindObjectOfType(typeof(ShareController)) as ShareController;	
				DontDestroyOnLoad(instance.gameObject);
			}	
			
			return instance;	
		}	
	}

    public void nativeShareScreenshot(string _title, string _message)
    {
        title = _title;
        message = _message;
        ScreenShotController.Instance.captureScreenShot();
        StartCoroutine("waitForScreenShotAndShare");
    }

    IEnumerator waitForScreenShotAndShare()
    {
        float startTime = Time.realtimeSinceStartup;
        float waitTime = 2f;
        // Real time is used so the wait still ends when Time.timeScale is zero.
        while (Time.realtimeSinceStartup - startTime < waitTime)//route to wait for the capture method to capture a screen shot of the current frame
        {
            yield return null;
        }
        actualNativeShareScreenshot();
    }

    /// <summary>
    /// Nothing is shared when no capture is available.
    /// </summary>
    private void actualNativeShareScreenshot()
    {
        Texture2D screenShot = ScreenShotController.Instance.getRecentScreenShot();
        ScreenShotController.Instance.captureScreenShot();
        if (screenShot == null)
        {
            // no screenshot available
            return;
        }
		AndroidSocialGate.StartShareIntent(title, message, screenShot, string.Empty);
    }
}
