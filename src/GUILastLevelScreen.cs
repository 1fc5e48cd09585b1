/*
 * Groups inspector-assigned labels and their alpha, scale and position tweens (small, medium and
 * big messages, timer, points, gold and gems with their "added" popups). It also defines an
 * immutable record that pairs a message text and colour with one of four integer priority levels.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIElement
{
    public UILabel smallLabel;
    public TweenAlpha smallLabelAlpha;
    public TweenScale smallLabelScale;
    public UILabel mediumLabel;
    public TweenAlpha mediumLabelAlpha;
    public TweenScale mediumLabelScale;
    public UILabel bigLabel;
    public TweenAlpha bigLabelAlpha;
    public TweenScale bigLabelScale;

    public UILabel TimerLabel;
    public UILabel PointsLabel;
    public UILabel ResourcesGoldLabel;
    public UILabel ResourcesGemsLabel;
    public UILabel ResourcesGoldAddedLabel;
    public UILabel ResourcesGemsAddedLabel;
    public TweenAlpha ResourcesGoldAddedAlpha;
    public TweenAlpha ResourcesGemsAddedAlpha;
    public TweenPosition ResourcesGoldAddedPosition;
    public TweenPosition ResourcesGemsAddedPosition;
}

public class LabelsPriority
{
    /// <summary>
    /// The levels are spaced ten apart. Nothing in this class compares them, so any ordering by
    /// Priority is up to the caller.
    /// </summary>
    public const int LABEL_PRIOTITY_TIME_CHALLENGE_COUNTER = 10;
    public const int LABEL_PRIOTITY_COMBO = 20;
    public const int LABEL_PRIOTITY_INTERACTION = 30;
    public const int LABEL_PRIOTITY_LOW = 40;

    private int priority;
    private string text;
    private Color color;

    /// <summary>
    /// This constructor defaults the colour to white. Fields are set only in the constructors, so
    /// an instance never changes after it is built.
    /// </summary>
    public LabelsPriority(int priority, string text)
    {
        this.priority = priority;
        this.text = text;

        color = Color.white;
    }

    public LabelsPriority(int priority, string text, Color color)
    {
        this.priority = priority;
        this.text = text;
        this.color = color;
    }

    public int Priority
    {
        get
        {
            return priority;
        }
    }

    public string Text
    {
        get
        {
            return text;
        }
    }

    public Color Color
    {
        get
        {
            return color;
        }
    }
}
