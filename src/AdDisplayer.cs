/*
 * Shows an ad through AdvancedAds when the scene starts and again when the app resumes. With
 * showAdOnlyOnce set, at most one ad is shown per scene. ShowAdWithOptionalDelay chooses between
 * an immediate call, a scaled-time Invoke and a realtime coroutine, and every path ends in showAd,
 * which also checks the ads-enabled preference.
 */
using UnityEngine;
using System.Collections;
using System;

public class AdDisplayer : MonoBehaviour
{
    public bool showAdOnStart = true;
    public bool showAdOnAppResume = true;
    public bool showAdOnlyOnce = true;
    public float adDelay = 0.0f;
    public bool useRealtime = true;

    private bool displayedAdOnThisScene = false;
    private float sceneStartTime;

    void Awake()
    {
        displayedAdOnThisScene = false;
        if (!showAdOnStart)
            return;

        ShowAdWithOptionalDelay();
    }

    void ShowAdWithOptionalDelay()
    {
        // This is stored on every call, so the realtime coroutine measures adDelay from this call
        // rather than from scene load.
        sceneStartTime = Time.realtimeSinceStartup;
        // The delay is applied only when RoomConnectionController.ErrorMsg is non-empty; otherwise
        // the ad is requested at once.
        if (RoomConnectionController.ErrorMsg != null && RoomConnectionController.ErrorMsg != String.Empty)
        {
            if (adDelay > 0)
            {
                if (!useRealtime)
                    Invoke("showAd", adDelay);
                else
                    StartCoroutine("showAdDelayed");
            }
            else
            {
                showAd();
            }
        }
        else
        {
            showAd();
        }
    }

    public void cancelAdDisplay()
    {
        if (useRealtime)
            StopCoroutine("showAdDelayed");
        // CancelInvoke with no argument cancels every pending Invoke on this behaviour, not just
        // showAd.
        CancelInvoke();
    }

    public IEnumerator showAdDelayed()
    {
        while (Time.realtimeSinceStartup < sceneStartTime + adDelay)
        {
            yield return null;
        }
        showAd();
    }

    public void showAd()
    {
        if (showAdOnlyOnce && displayedAdOnThisScene)
            return;

        // The flag is set before the preference check, so with showAdOnlyOnce a call made while
        // ads are disabled still uses up this scene's single ad.
        displayedAdOnThisScene = true;
        if (PrefsKeysMain.getAdsEnabled())
        {
            AdvancedAds.Instance.showAd();
        }
    }

    void OnApplicationPause(bool pause)
    {
        Debug.Log("AdDisplayer.onapppause");
        if (!pause && showAdOnAppResume)
        {
            // Cancelling the pending delayed ad first keeps a resume from queuing a second one
            // alongside it.
            cancelAdDisplay();
            Debug.Log("AdDisplayer.onapppause Show ad");
            ShowAdWithOptionalDelay();
        }
    }
}
