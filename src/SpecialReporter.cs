/*
 * Reports the numbered steps of one scripted sequence to AnalyticsController, using the shed or
 * the puppy report method as the type field selects. Step 0 can be sent automatically on Start,
 * but not in multiplayer when requiresSingleplayer is set. Later steps go through the
 * parameterless step1 to step5 methods or through step(nr).
 */
using UnityEngine;

public class SpecialReporter : MonoBehaviour {
    public SpecialType type = SpecialType.OpenShed;
    public bool callStep0OnStart = true;
    public bool requiresSingleplayer = true;

    public enum SpecialType {
        PuppyFood, OpenShed
    }

    private void Start()
    {
        if (callStep0OnStart)
        {
            if (requiresSingleplayer)
            {
                if (GameState.MultiplayerMode)
                {
                    return;
                }
            }
            step0();
        }
    }

    #region step
    public void step0()
    {
        step(0);
    }

    public void step1()
    {
        step(1);
    }

    public void step2()
    {
        step(2);
    }

    public void step3()
    {
        step(3);
    }

    public void step4()
    {
        step(4);
    }

    public void step5()
    {
        step(5);
    }
    /// <summary>
    /// Any number can be passed; only the two enum values produce a report.
    /// </summary>
    public void step(int nr)
    {
        if (type == SpecialType.OpenShed)
        {
            AnalyticsController.reportShedStep(nr);
        } else if (type == SpecialType.PuppyFood) {
            AnalyticsController.reportPuppyStep(nr);
        }
    }
    #endregion
}
