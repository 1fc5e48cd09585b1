/// <summary>
/// Marks a level as purchased and unlocked in saved prefs, records the gem spend for stats and
/// analytics, then reloads that level's data and notifies the cloud prefs manager.
/// </summary>
public class LevelUnlockController
{
    public static void unlockLevel(int gemCost, LevelParams levelToUnlock)
    {
        PrefsKeys.setLevelKeyBool(levelToUnlock, PrefsKeys.LevelKey.Purchased, true);
        PrefsKeys.setLevelKeyBool(levelToUnlock, PrefsKeys.LevelKey.Unlocked, true);
        GeneralStatsCounter.Instance.addTotalGemsSpent(gemCost, PrefsKeysMain.PurchaseCategory.Level);
        AnalyticsController.reportBuyLevel("level", levelToUnlock);
        Levels.Instance.loadDataFromPrefs(levelToUnlock);
        CloudPrefsManager.Instance.levelBought();
    }
}
