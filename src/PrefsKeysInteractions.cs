using UnityEngine;

/// <summary>
/// Prefs keys definition for interactions.
/// </summary>
public static class PrefsKeysInteractions
{
    /// <summary>
    /// Id typically present in front of every interaction. Interactions are referenced by ids eg. refeerence to InteractionController.interactions[interactionId]
    /// </summary>
    public static string interactionBase = "interaction_";

    /// <summary>
    /// Get whether the interaction is complete.
    /// </summary>
    /// <param name="interactionID">Interaction identifier.</param>
    /// <returns>The state.</returns>
    public static bool getInteractionFinished(string interactionID) 
    {
        // The key is "interaction_" + id; only a stored 1 reads as finished, any other value as
        // not.
        string interactionFinished = interactionBase + interactionID;
        if (SimpleCrypt.GetInt(interactionFinished, 0) == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Gets whether interaction is complete with defining level by level parameters.
    /// </summary>
    /// <returns>The completion state.</returns>
    /// <param name="interactionID">Interaction identifier.</param>
    /// <param name="level">Level parameters.</param>
    public static bool getInteractionFinished(string interactionID, LevelParams level)
    {
        // The level key is appended to the id, not prefixed: with id "pot" and a level key "L1"
        // the key becomes "interaction_potL1".
        interactionID += PrefsKeys.getLevelMainKey(level.type, level.number, level.partNumber);
        return getInteractionFinished(interactionID);
    }

    /// <summary>
    /// Set whether interaction is complete.
    /// </summary>
    /// <param name="interactionID">Interaction identifier</param>
    /// <param name="value">The completion state.</param>
    public static void setInteractionFinished(string interactionID, bool value)
    {
        // interactionBase is a mutable static; changing it moves every key away from saved
        // progress.
        string interactionFinished = interactionBase + interactionID;
        // Stored as 1 or 0, matching the == 1 test in getInteractionFinished.
        if (value)
        {
            SimpleCrypt.SetInt(interactionFinished, 1);
        }
        else
        {
            SimpleCrypt.SetInt(interactionFinished, 0);
        }
    }

    /// <summary>
    /// Sets whether interaction is complete.
    /// </summary>
    /// <param name="interactionID">Interaction identifier.</param>
    /// <param name="value">If set to <c>true</c> value.</param>
    /// <param name="level">Level.</param>
    public static void setInteractionFinished(string interactionID, bool value, LevelParams level)
    {
        interactionID += PrefsKeys.getLevelMainKey(level.type, level.number, level.partNumber);
        setInteractionFinished(interactionID, value);
    }

    /// <summary>
    /// Count keys take the form "interaction_completedCnt_" + id, separate from the finished flag
    /// of the same id.
    /// </summary>
    public static string completedCnt = "completedCnt_";
    public static int getCompletedCount(string interactionID)
    {
        string interactionFinished = interactionBase + completedCnt + interactionID;

        // Without a default, a missing key yields whatever SimpleCrypt.GetInt returns by itself.
        return SimpleCrypt.GetInt(interactionFinished);
    }

    public static int getCompletedCount(string interactionID, int defaultValue)
    {
        string interactionFinished = interactionBase + completedCnt + interactionID;

        return SimpleCrypt.GetInt(interactionFinished, defaultValue);
    }
    public static int getCompletedCount(string interactionID, LevelParams level)
    {
        interactionID += PrefsKeys.getLevelMainKey(level.type, level.number, level.partNumber); 
        return getCompletedCount(interactionID);
    }

    public static int getCompletedCount(string interactionID, LevelParams level, int defaultValue)
    {
        interactionID += PrefsKeys.getLevelMainKey(level.type, level.number, level.partNumber); 
        return getCompletedCount(interactionID, defaultValue);
    }

    public static void setCompletedCount(string interactionID, int value)
    {
        string interactionFinished = interactionBase + completedCnt + interactionID;
        SimpleCrypt.SetInt(interactionFinished, value);
    }
    public static void setCompletedCount(string interactionID, int value, LevelParams level)
    {
        interactionID += PrefsKeys.getLevelMainKey(level.type, level.number, level.partNumber); 
        setCompletedCount(interactionID, value);
    }

    /// <summary>
    /// Reads, adds and writes back; a missing key counts as 0 and a negative value lowers the
    /// total.
    /// </summary>
    public static void increaseCompletedCount(string interactionID, int value)
    {
        string interactionFinished = interactionBase + completedCnt + interactionID;

        value += SimpleCrypt.GetInt(interactionFinished, 0);
        // Int addition is unchecked by default, so totals past int.MaxValue wrap negative.
        SimpleCrypt.SetInt(interactionFinished, value); 
    }
    public static void increaseCompletedCount(string interactionID, int value, LevelParams level)
    {
        interactionID += PrefsKeys.getLevelMainKey(level.type, level.number, level.partNumber); 
        increaseCompletedCount(interactionID, value);
    }
}
