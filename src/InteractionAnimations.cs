/*
 * Holds clip names and speeds for interactions: scratch and eat as start, middle and end clips
 * with a divided flag, plus start, focus, sleep and menu idle clips.
 */
using UnityEngine;
using System.Collections.Generic;

public class InteractionAnimations : MonoBehaviour
{
    /// <summary>
    /// Selects which interaction PlayCatAnimation plays.
    /// </summary>
    public enum AnimationType
    {
        eat,
        scratch,
        start,
        sleep,
        hit,
    };

    public bool isScratchDivided = true;
    public float scratchSpeed = 1.0f;
    public string scratchStart;
    public string scratchMiddle;
    public string scratchEnd;

    public bool isEatDivided;
    public float eatSpeed = 1.0f;
    public string eatStart;
    public string eatMiddle;
    public string eatEnd;

    public string start;
    public List<string> focusAnimations;

    public string sleep;
    public string menuIdle;
}
