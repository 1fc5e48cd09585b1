/*
 * Reports a completed achievement to analytics only when AnalyticsSettings.REPORTING_ENABLED is
 * set, translating the id through AchievementsAndroid.GetAchiementAndroidId first.
 */
using UnityEngine;

public class AchievementsAnalytics: MonoBehaviour
{
    //default empty constructor
    public AchievementsAnalytics()
    {
    }

    public static void reportAchievementSubmission(AchievementsController.AchievementId achievementId)
    {
        if (!AnalyticsSettings.REPORTING_ENABLED)
        {
            return;
        }
        
        string analyticsId = AchievementsAndroid.GetAchiementAndroidId(achievementId);
        AnalyticsController.reportAchievementCompleted(analyticsId);
    }
}
