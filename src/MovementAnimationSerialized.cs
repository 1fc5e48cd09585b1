using System;
using UnityEngine;

/// <summary>
/// Serializable so Unity edits it inline inside inspector lists.
/// </summary>
[Serializable]
public class MovementAnimationSerialized
{
    public string animationName;

    /// <summary>
    /// The character speed minimum.
    /// </summary>
    public float characterSpeedMinimum;
    /// <summary>
    /// The character speed maximum.
    /// </summary>
    public float characterSpeedMaximum;
    /// <summary>
    /// Animation basic speed
    /// </summary>
    public float baseAnimationSpeed = 1f;
}
