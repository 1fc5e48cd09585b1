/*
 * Shows one loading indicator chosen by inspector flags. Start caches the required
 * PanelAnimationInfo and, when isOn is set, turns the sign, bar, percentage label and circles on
 * or off to match the flags, warning when a second indicator is requested and erroring when none
 * is. setProgress feeds values into the indicator chosen by the same precedence.
 * animatePanelWithNotify needs Start to have run first, because it uses the cached
 * PanelAnimationInfo.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(PanelAnimationInfo))]
public class LoadingBar : MonoBehaviour
{
    [Serializable]
    public class GUIElements
    {
        public UISlider progressBar;
        public UILabel progressBarPercentage;
        public UISprite slicedCircle;
        public Transform rotatingCircle;
        public GameObject loadingSign;
        public UIPanel statickBlackPanel;
    }

    public bool isOn;

    public bool progressBar;
    public bool progressBarWithPercentage;
    public bool slicedCircle;
    public bool rotatingCircle;
    public bool loadingSign = true;
    public GUIElements GUIelements;

    public bool rotationAffectedByProgress;
    public float rotationSpeed = 3f;

    PanelAnimationInfo panelAnimation;
    float progress;

    void Start()
    {
        panelAnimation = this.GetComponent<PanelAnimationInfo>();

        // When off, no element is switched on or off.
        if (!isOn)
        {
            return;
        }

        // choosedOne records whether an indicator is already shown. Because the bar is checked
        // first, setting both progressBar and slicedCircle shows the bar, logs a warning and
        // leaves the sliced circle in whatever active state it had.
        bool choosedOne = false;
        // The loading sign never sets choosedOne, so it can appear alongside any indicator.
        if (loadingSign)
        {
            NGUITools.SetActive(GUIelements.loadingSign, true);
        }
        else
        {
            NGUITools.SetActive(GUIelements.loadingSign, false);
        }
        if (progressBar || progressBarWithPercentage)
        {
            choosedOne = true;
            NGUITools.SetActive(GUIelements.progressBar.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(GUIelements.progressBar.gameObject, false);
        }
        if (progressBarWithPercentage)
        {
            NGUITools.SetActive(GUIelements.progressBarPercentage.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(GUIelements.progressBarPercentage.gameObject, false);
        }
        if (slicedCircle)
        {
            if (choosedOne)
            {
                warningTooManyLoadingObjects();
            }
            else
            {
                choosedOne = true;
                NGUITools.SetActive(GUIelements.slicedCircle.gameObject, true);
            }
        }
        else
        {
            NGUITools.SetActive(GUIelements.slicedCircle.gameObject, false);
        }
        if (rotatingCircle)
        {
            if (choosedOne)
            {
                warningTooManyLoadingObjects();
            }
            else
            {
                choosedOne = true;
                NGUITools.SetActive(GUIelements.rotatingCircle.gameObject, true);
            }
        }
        else
        {
            NGUITools.SetActive(GUIelements.rotatingCircle.gameObject, false);
        }
        // The loading sign alone does not count, so this error is logged whenever the bar and both
        // circles are off.
        if (!choosedOne)
        {
            errorNoLoadingObjects();
        }
    }

    public void setProgress(float progress)
    {
        this.progress = progress;

        // This precedence matches Start, so the value reaches the indicator Start showed. It runs
        // even when isOn is false. Slider value and fillAmount both take 0 to 1.
        if (progressBar || progressBarWithPercentage)
        {
            GUIelements.progressBar.value = this.progress;
        }
        else if (slicedCircle)
        {
            GUIelements.slicedCircle.fillAmount = this.progress;
        }
        else if (rotatingCircle)
        {
            // Rotate turns by this many degrees per call, so the circle spins only while
            // setProgress keeps being called. With rotationSpeed 3 and progress 0.5 it turns 1.5
            // degrees per call, against a steady 3 otherwise.
            if (rotationAffectedByProgress)
            {
                GUIelements.rotatingCircle.Rotate(Vector3.forward, rotationSpeed * progress);
            }
            else
            {
                GUIelements.rotatingCircle.Rotate(Vector3.forward, rotationSpeed);
            }
        }
    }

    public void animatePanelWithNotify(GameObject notifyThis, string useThisMethod)
    {
        panelAnimation.Animate(false, notifyThis, useThisMethod);

        // Each call adds another TweenAlpha that fades the black overlay from opaque to
        // transparent, over the panel's fade duration if it fades, else its slide duration.
        TweenAlpha fade = GUIelements.statickBlackPanel.gameObject.AddComponent<TweenAlpha>();
        fade.ResetToBeginning();
        fade.from = 1;
        fade.to = 0;
        if (panelAnimation.Fade)
        {
            fade.duration = panelAnimation.FadeDuration;
        }
        else
        {
            fade.duration = panelAnimation.SlideDuration;
        }
        fade.PlayForward();
    }

    void warningTooManyLoadingObjects()
    {
        Debug.LogWarning("Too many loading objects enabled!, Try to choose only one in " + this.name + ".");
    }

    void errorNoLoadingObjects()
    {
        Debug.LogError("No loading object enabled!, Try to choose one in " + this.name + ".");
    }
}
