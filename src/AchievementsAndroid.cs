/*
 * Maps the game's achievement enum to Google Play achievement id strings, and passes unlocks,
 * incremental progress and the achievements screen to GooglePlayManager. An unlock is sent
 * straight away, but only once GPGameServices reports that it is initialised. Incremental
 * achievements use a pending map of target step counts. After a successful load of achievements,
 * the load callback compares each target with the step count Google Play reports, sends only the
 * difference, and then empties the map. Init must run before that callback fires, because the map
 * is null until Init creates it.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementsAndroid
{
    /// <summary>
    /// These fields are public static and not readonly, so they can be reassigned at runtime.
    /// GetAchiementAndroidId reads the current value on every call, so a change takes effect from
    /// the next unlock.
    /// </summary>
    public static string ID_PLAY_THE_GAME = "YOUR_ACHIEVEMENT_ID_PLAY_THE_GAME";
    public static string ID_EAT_THE_MEAL = "YOUR_ACHIEVEMENT_ID_EAT_THE_MEAL";
    public static string ID_RIDE_THE_VACUUM_CLEANER =  "YOUR_ACHIEVEMENT_ID_RIDE_THE_VACUUM_CLEANER";
    public static string ID_OPEN_THE_FRIDGE =  "YOUR_ACHIEVEMENT_ID_OPEN_THE_FRIDGE";
    public static string ID_START_THE_LAWNMOWER =  "YOUR_ACHIEVEMENT_ID_START_THE_LAWNMOWER";
    public static string ID_DESTROY_THE_WATER_TOWER = "YOUR_ACHIEVEMENT_ID_DESTROY_THE_WATER_TOWER";
    public static string ID_STOP_THE_GIG = "YOUR_ACHIEVEMENT_ID_STOP_THE_GIG";
    public static string ID_PYROMANIAC = "YOUR_ACHIEVEMENT_ID_PYROMANIAC";
    public static string ID_SHEPHERDS_DOG = "YOUR_ACHIEVEMENT_ID_SHEPHERDS_DOG";
    public static string ID_ONE_STAR_ANY_LEVEL = "YOUR_ACHIEVEMENT_ID_ONE_STAR_ANY_LEVEL";
    public static string ID_ONE_STAR_EACH_LEVEL = "YOUR_ACHIEVEMENT_ID_ONE_STAR_EACH_LEVEL";
    public static string ID_SWAG = "YOUR_ACHIEVEMENT_ID_SWAG";
    public static string ID_PUNK = "YOUR_ACHIEVEMENT_ID_PUNK";
    public static string ID_PIRATE = "YOUR_ACHIEVEMENT_ID_PIRATE";
    public static string ID_TOTAL_POINTS_1 = "YOUR_ACHIEVEMENT_ID_TOTAL_POINTS_1";
    public static string ID_TOTAL_POINTS_2 = "YOUR_ACHIEVEMENT_ID_TOTAL_POINTS_2";
    public static string ID_TOTAL_POINTS_3 = "YOUR_ACHIEVEMENT_ID_TOTAL_POINTS_3";
    public static string ID_3_STARS_1 = "YOUR_ACHIEVEMENT_ID_3_STARS_1";
    public static string ID_3_STARS_2 = "YOUR_ACHIEVEMENT_ID_3_STARS_2";
    public static string ID_3_STARS_3 = "YOUR_ACHIEVEMENT_ID_3_STARS_3";
    public static string ID_PLAY_TIME_1 = "YOUR_ACHIEVEMENT_ID_PLAY_TIME_1";
    public static string ID_PLAY_TIME_2 = "YOUR_ACHIEVEMENT_ID_PLAY_TIME_2";
    public static string ID_PLAY_TIME_3 = "YOUR_ACHIEVEMENT_ID_PLAY_TIME_3";
    public static string ID_PLAY_TIME_4 = "YOUR_ACHIEVEMENT_ID_PLAY_TIME_4";
    public static string ID_GOLD_1 = "YOUR_ACHIEVEMENT_ID_GOLD_1";
    public static string ID_GOLD_2 = "YOUR_ACHIEVEMENT_ID_GOLD_2";
    public static string ID_GOLD_3 = "YOUR_ACHIEVEMENT_ID_GOLD_3";
    public static string ID_DOGS_OWNED_1 = "YOUR_ACHIEVEMENT_ID_DOGS_OWNED_1";
    public static string ID_DOGS_OWNED_2 = "YOUR_ACHIEVEMENT_ID_DOGS_OWNED_2";
    public static string ID_DOGS_OWNED_3 = "YOUR_ACHIEVEMENT_ID_DOGS_OWNED_3";
    public static string ID_PLAY_NIGHT_MODE = "YOUR_ACHIEVEMENT_ID_PLAY_NIGHT_MODE";
    public static string ID_ONE_STAR_SHOP_NIGHT = "YOUR_ACHIEVEMENT_ID_ONE_STAR_SHOP_NIGHT";
    public static string ID_WIN_MULTIPLAYER_ROUND = "YOUR_ACHIEVEMENT_ID_WIN_MULTIPLAYER_ROUND";
    public static string ID_WIN_MULTIPLAYER_ROUND_COLLIE = "YOUR_ACHIEVEMENT_ID_WIN_MULTIPLAYER_ROUND_COLLIE";
    public static string ID_WIN_MULTIPLAYER_ROUND_BULLDOG = "YOUR_ACHIEVEMENT_ID_WIN_MULTIPLAYER_ROUND_BULLDOG";
    public static string ID_WIN_MULTIPLAYER_ROUND_WOLF = "YOUR_ACHIEVEMENT_ID_WIN_MULTIPLAYER_ROUND_WOLF";
    public static string ID_MULTIPLAYER_WINS_ROW_1 = "YOUR_ACHIEVEMENT_ID_MULTIPLAYER_WINS_ROW_1";
    public static string ID_MULTIPLAYER_WINS_ROW_2 = "YOUR_ACHIEVEMENT_ID_MULTIPLAYER_WINS_ROW_2";
    public static string ID_MULTIPLAYER_GAMES_PLAYED_1 = "YOUR_ACHIEVEMENT_ID_MULTIPLAYER_GAMES_PLAYED_1";
    public static string ID_MULTIPLAYER_GAMES_PLAYED_2 = "YOUR_ACHIEVEMENT_ID_MULTIPLAYER_GAMES_PLAYED_2";
    public static string ID_MULTIPLAYER_GAMES_PLAYED_3 = "YOUR_ACHIEVEMENT_ID_MULTIPLAYER_GAMES_PLAYED_3";
    public static string ID_MULTIPLAYER_WINS_1 = "YOUR_ACHIEVEMENT_ID_MULTIPLAYER_WINS_1";
    public static string ID_MULTIPLAYER_WINS_2 = "YOUR_ACHIEVEMENT_ID_MULTIPLAYER_WINS_2";
    public static string ID_MULTIPLAYER_WINS_3 = "YOUR_ACHIEVEMENT_ID_MULTIPLAYER_WINS_3";
    public static string ID_MULTIPLAYER_WIN_EACH_MAP = "YOUR_ACHIEVEMENT_ID_MULTIPLAYER_WIN_EACH_MAP";
    
    /// <summary>
    /// Reset to false by Init and again at the start of the increment callback.
    /// </summary>
    private static bool during_loading_achievements = false;
    /// <summary>
    /// Pending incremental progress, keyed by Google Play achievement id. Each value is the
    /// absolute step count the achievement should reach, not a delta. The map is null until Init
    /// runs.
    /// </summary>
    private static Dictionary<string, int> achievementsToIncrement = null;

    /// <summary>
    /// Clears the loading flag and replaces the pending map with an empty one, which discards any
    /// progress not yet sent.
    /// </summary>
    public static void Init()
    {
        during_loading_achievements = false;
        achievementsToIncrement = new Dictionary<string, int>();
    }

    /// <summary>
    /// Translates the enum value to its Google Play id and unlocks it. If the services instance is
    /// missing or not yet initialised, the call does nothing, and this class does not retry the
    /// unlock later.
    /// </summary>
    public static void UnlockAchievement(AchievementsController.AchievementId achievementId)
    {
        if (GPGameServices.Instance != null && GPGameServices.Instance.isInited)
        {
            GooglePlayManager.instance.UnlockAchievementById(GetAchiementAndroidId(achievementId));
        }
    }

    /// <summary>
    /// Handler meant to be attached to GooglePlayManager.ActionAchievementsLoaded before
    /// achievements are requested. It reads the current step counts from the loaded data.
    /// </summary>
    public static void OnActionAchievementsLoadedForIncrement(GooglePlayResult result)
    {
        // Unsubscribes first, so each subscription delivers at most one callback, even if
        // achievements are loaded again later.
        GooglePlayManager.ActionAchievementsLoaded -= OnActionAchievementsLoadedForIncrement;

        during_loading_achievements = false;

        // On failure the pending map is left untouched, so its targets are still there for a later
        // successful load.
        if (result.isSuccess)
        {
            foreach (KeyValuePair<string, int> entry in achievementsToIncrement)
            {
                Debug.Log("achievement to increment id " + entry.Key + " steps " + entry.Value);
                // Targets are absolute. With a stored value of 10 and 4 current steps, the
                // increment sent is 6. With 12 current steps nothing is sent, so recorded progress
                // is never lowered.
                if (entry.Value > GooglePlayManager.instance.GetAchievement(entry.Key).currentSteps)
                {
                    int steps = entry.Value - GooglePlayManager.instance.GetAchievement(entry.Key).currentSteps;
                    GooglePlayManager.instance.IncrementAchievementById(entry.Key, steps);
                }
            }
            // Every entry has now either been sent or was already met, so the map starts empty for
            // the next batch of targets.
            achievementsToIncrement = new Dictionary<string, int>();
        }
    }

    /// <summary>
    /// Opens Google Play's built-in achievements screen. Unlike UnlockAchievement, it does not
    /// first check that GPGameServices is initialised.
    /// </summary>
    public static void ShowAchievements()
    {
        GooglePlayManager.instance.ShowAchievementsUI();
    }

    public static void ResetAchievements()
    {
        // Achievements on android can be reset from the Google Play developer console.
    }

    /// <summary>
    /// A plain lookup from enum value to the matching id field. Any enum value without a case falls
    /// through to default and returns string.Empty.
    /// </summary>
    public static string GetAchiementAndroidId(AchievementsController.AchievementId achievementId)
    {
        switch (achievementId)
        {
            case AchievementsController.AchievementId.PlayTheGame:
                return ID_PLAY_THE_GAME;
            case AchievementsController.AchievementId.EatTheMeal:
                return ID_EAT_THE_MEAL;
            case AchievementsController.AchievementId.RideTheVacuumCleaner:
                return ID_RIDE_THE_VACUUM_CLEANER;
            case AchievementsController.AchievementId.OpenTheFridge:
                return ID_OPEN_THE_FRIDGE;
            case AchievementsController.AchievementId.StartTheLawnmower:
                return ID_START_THE_LAWNMOWER;
            case AchievementsController.AchievementId.DestroyTheWaterTower:
                return ID_DESTROY_THE_WATER_TOWER;
            case AchievementsController.AchievementId.StopTheGig:
                return ID_STOP_THE_GIG;
            case AchievementsController.AchievementId.Pyromaniac:
                return ID_PYROMANIAC;
            case AchievementsController.AchievementId.ShepherdsDog:
                return ID_SHEPHERDS_DOG;
            case AchievementsController.AchievementId.OneStarAnyLevel:
                return ID_ONE_STAR_ANY_LEVEL;
            case AchievementsController.AchievementId.OneStarEachLevel:
                return ID_ONE_STAR_EACH_LEVEL;
            case AchievementsController.AchievementId.Swag:
                return ID_SWAG;
            case AchievementsController.AchievementId.Punk:
                return ID_PUNK;
            case AchievementsController.AchievementId.Pirate:
                return ID_PIRATE;
            // Tiered goals such as points, three-star counts, play time, gold and dogs owned map
            // each numbered tier to its own separate id.
            case AchievementsController.AchievementId.TotalPoints1:
                return ID_TOTAL_POINTS_1;
            case AchievementsController.AchievementId.TotalPoints2:
                return ID_TOTAL_POINTS_2;
            case AchievementsController.AchievementId.TotalPoints3:
                return ID_TOTAL_POINTS_3;
            case AchievementsController.AchievementId.EarnThreeStars1:
                return ID_3_STARS_1;
            case AchievementsController.AchievementId.EarnThreeStars2:
                return ID_3_STARS_2;
            case AchievementsController.AchievementId.EarnThreeStars3:
                return ID_3_STARS_3;
            case AchievementsController.AchievementId.TimePlayed1:
                return ID_PLAY_TIME_1;
            case AchievementsController.AchievementId.TimePlayed2:
                return ID_PLAY_TIME_2;
            case AchievementsController.AchievementId.TimePlayed3:
                return ID_PLAY_TIME_3;
            case AchievementsController.AchievementId.TimePlayed4:
                return ID_PLAY_TIME_4;
            case AchievementsController.AchievementId.TotalGold1:
                return ID_GOLD_1;
            case AchievementsController.AchievementId.TotalGold2:
                return ID_GOLD_2;
            case AchievementsController.AchievementId.TotalGold3:
                return ID_GOLD_3;
            case AchievementsController.AchievementId.DogsOwned1:
                return ID_DOGS_OWNED_1;
            case AchievementsController.AchievementId.DogsOwned2:
                return ID_DOGS_OWNED_2;
            case AchievementsController.AchievementId.DogsOwned3:
                return ID_DOGS_OWNED_3;
            case AchievementsController.AchievementId.PlayNightMode:
                return ID_PLAY_NIGHT_MODE;
            case AchievementsController.AchievementId.OneStarShopAtNight:
                return ID_ONE_STAR_SHOP_NIGHT;
            // Enum and field names differ in this group. For example, MultiplayerRoundsPlayed maps
            // to the GAMES_PLAYED fields, MultiplayerRoundsWon to MULTIPLAYER_WINS, and
            // MultiplayerWinEachLevel to WIN_EACH_MAP.
            case AchievementsController.AchievementId.MultiplayerWin:
                return ID_WIN_MULTIPLAYER_ROUND;
            case AchievementsController.AchievementId.MultiplayerWinCollie:
                return ID_WIN_MULTIPLAYER_ROUND_COLLIE;
            case AchievementsController.AchievementId.MultiplayerWinBulldog:
                return ID_WIN_MULTIPLAYER_ROUND_BULLDOG;
            case AchievementsController.AchievementId.MultiplayerWinWolf:
                return ID_WIN_MULTIPLAYER_ROUND_WOLF;
            case AchievementsController.AchievementId.MultiplayerWinsInRow1:
                return ID_MULTIPLAYER_WINS_ROW_1;
            case AchievementsController.AchievementId.MultiplayerWinsInRow2:
                return ID_MULTIPLAYER_WINS_ROW_2;
            case AchievementsController.AchievementId.MultiplayerRoundsPlayed1:
                return ID_MULTIPLAYER_GAMES_PLAYED_1;
            case AchievementsController.AchievementId.MultiplayerRoundsPlayed2:
                return ID_MULTIPLAYER_GAMES_PLAYED_2;
            case AchievementsController.AchievementId.MultiplayerRoundsPlayed3:
                return ID_MULTIPLAYER_GAMES_PLAYED_3;
            case AchievementsController.AchievementId.MultiplayerRoundsWon1:
                return ID_MULTIPLAYER_WINS_1;
            case AchievementsController.AchievementId.MultiplayerRoundsWon2:
                return ID_MULTIPLAYER_WINS_2;
            case AchievementsController.AchievementId.MultiplayerRoundsWon3:
                return ID_MULTIPLAYER_WINS_3;
            case AchievementsController.AchievementId.MultiplayerWinEachLevel:
                return ID_MULTIPLAYER_WIN_EACH_MAP;
            default:
                break;
        }

        // Reached only through the default branch.
        return string.Empty;
    }
}
