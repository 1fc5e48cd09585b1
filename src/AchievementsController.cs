using UnityEngine;
using System;
using System.Collections.Generic;

/*
 * Controller that connects all the achievements and triggers them when needed.
 * 
 * We didn't want "magic numbers scattered through the game"
 * (refs https://developers.google.com/games/services/android/achievements).
 * So.... everything that togglse/starts achievements will prob be here
 */

public class AchievementsController : MonoBehaviour {
    // IDs of all the achievements, it's the easiest way to get & compare the values
    public enum AchievementId {
        // General Achievements
        PlayTheGame, // Start any level
        PlayNightMode, // Start any level in night
        EatTheMeal, // Eat from a food bowl
        RideTheVacuumCleaner, // Hit with a scooter 
        OpenTheFridge, // Hit with a fridge
        StartTheLawnmower, // Hit with a Lawnmower 
        DestroyTheWaterTower, // make a puddle
        StopTheGig, // Get someone in the beer tent to leave through the large exit
        Pyromaniac, // Light any bomb
        ShepherdsDog, // Push some sheep out of a pen using the trampoline
        OneStarAnyLevel, // Get one star on any level
        OneStarEachLevel, // Get one star on every level
        Swag, // Purchase the shades
        Pirate, // Purchase the hook
        Punk, // Purchase the Mohawk

        // General Stats Achs
        TotalPoints1, // Earn 300,000 points
        TotalPoints2, // Earn 3,000,000 points
        TotalPoints3, // Earn 30,000,000 points AGGGHHHHH
        TimePlayed1, // Play for 10 minutes
        TimePlayed2, // Play for 1 hour
        TimePlayed3, // Play for 5 hours
        TimePlayed4, // Play for 30 hours
        EarnThreeStars1, // Get 3 stars on any level
        EarnThreeStars2, // Get 3 stars on 5 levels
        EarnThreeStars3, // Get 3 stars on every level
        TotalGold1, // Earn 5,000 gold as one campaign
        TotalGold2, // Earn 40,000 gold as one campaign
        TotalGold3, // Earn 300,000 gold as one campaign

        // Character Achievements
        DogsOwned1, // Own 2 dogs
        DogsOwned2, // Own 8 dogs
        DogsOwned3, // Own 20 dogs

        // Conditional Character Achievements
        OneStarShopAtNight, // Get one star on Shop at night
        MultiplayerWin, // Win any multiplayer round
        MultiplayerWinEachLevel, // Win a round on every level
        MultiplayerWinCollie, // Win a round with Collie
        MultiplayerWinBulldog, // Win a round with Bulldog
        MultiplayerWinWolf, // Win a round with Wolf
        MultiplayerWinsInRow1, // Win 3 multiplayer rounds in a row
        MultiplayerWinsInRow2, // Win 10 multiplayer rounds in a row

        // Multiplayer Achievements
        MultiplayerRoundsPlayed1, // Play 20 multiplayer rounds
        MultiplayerRoundsPlayed2, // Play 100 multiplayer rounds
        MultiplayerRoundsPlayed3, // Play 300 multiplayer rounds
        MultiplayerRoundsWon1, // Win 20 multiplayer rounds
        MultiplayerRoundsWon2, // Win 100 multiplayer rounds
        MultiplayerRoundsWon3 // WIn 300 multiplayer rounds
    }

    private static AchievementsController instance;
    public static AchievementsController Instance {
        get {
            if (instance == null) {
                // An existing controller in the scene is reused before a new one is created.
                instance = FindObjectOfType<AchievementsController>();
                if (instance == null) {
                    GameObject obj = new GameObject("AchievementsController");
                    obj.AddComponent<AchievementsController>();
                    instance = obj.GetComponent<AchievementsController>();            
                }

                // Keeps the controller alive across scene loads so later calls reach the same
                // object.
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }
	// Use this for initialization
    void Awake () {
        // The enabled flag gates setup here, and every public entry point checks it again, so a
        // disabled build never reaches the Android layer.
        if (ConfigData.ACHIEVEMENTS_ENABLED) {
            SetUpDictionary();
            // Creating the object through Instance triggers this Awake, so setup runs even when no
            // controller was placed in the scene.
            AchievementsAndroid.Init();
        }
    }

    // Open native achievements list via Google GPS
    public void ShowAchievements() {
        if (!ConfigData.ACHIEVEMENTS_ENABLED) {
            return;
        }
        AchievementsAndroid.ShowAchievements();
    }

    bool shouldShowPopupIOS = true;

	// Submit progress on a certain achievement
    public void SubmitAchievement(float progress, AchievementId achievementId) {    
        if (!ConfigData.ACHIEVEMENTS_ENABLED) {
            return;
        }

        // Clip the progress value at 100%
        if (progress > 100f) {
            progress = 100f;
        }

        // Submit progress to whichever platform
        if (IsAchievementIncremental(achievementId)) {
            if (progress >= 100f) {
                AchievementsAnalytics.reportAchievementSubmission(achievementId);
            }
        }
        else {
            // Non-incremental achievements unlock only at 100 or more; lower progress submits
            // nothing.
            if (progress >= 100f) {                
                AchievementsAnalytics.reportAchievementSubmission(achievementId);
                AchievementsAndroid.UnlockAchievement(achievementId);
            }
        }
    }

    // Incremental ach values according to Google GPS
    private static Dictionary<AchievementId, bool> incremental = null;

    // Reset all achievements without any notification
    public void ResetAllAchievements() {
        if (!ConfigData.ACHIEVEMENTS_ENABLED) {
            return;
        }
        AchievementsAndroid.ResetAchievements();
    }

    bool updatingFromBackend = false;

    // What to do when we are logged in with email/pass and have our local data changed
    public void UpdateWithEmailAuthenticated() {
        if (!ConfigData.ACHIEVEMENTS_ENABLED) {
            return;
        }
        updatingFromBackend = true;
        
        // Replays every check from saved data so goals already met locally are unlocked on the
        // service.
        CheckGeneralLevelAchievements();
        CheckLevelStartAchievements();
        CheckMultiplayerGamesPlayedAchievements();
        CheckMultiplayerGamesWonAchievements();
        CheckStuffAchievements();
        updatingFromBackend = false;
        shouldShowPopupIOS = true;
    }

    // What to do when we start a level
    public void UpdateWithLevelStart() {
        SubmitAchievement(100, AchievementId.PlayTheGame);
        // Any level numbered 1000 or more counts toward PlayNightMode.
        if(Levels.Instance.getActiveLevel().number>=1000) {
            SubmitAchievement(100, AchievementId.PlayNightMode);
        }
    }

    // Ch for ach when level started
    public void CheckLevelStartAchievements() {
        // Each played level submits again; one played level is enough for the unlock.
        for (int i=0; i<Levels.Instance.levels.Count; i++) {
            if (Levels.Instance.levels[i].levelPrefs.played) {
                SubmitAchievement(100, AchievementId.PlayTheGame);
                if(Levels.Instance.levels[i].levelParams.number >= 1000) {
                    SubmitAchievement(100, AchievementId.PlayNightMode);
                }
            }
        }
    }

    // Submit achievements for old savegames or after email auth is finished
    public void CheckGeneralLevelAchievements() {        
        if (!ConfigData.ACHIEVEMENTS_ENABLED) {
            return;
        }
        CheckStarsAchievements();
        CheckPointsAchievements();
        CheckGoldAchievements();
        CheckTimePlayedAchievements();
    }

    public void CheckTimePlayedAchievements() {
        float timePlayed = PrefsKeysMain.getTotalTimePlayed();
        // Play time is compared in seconds: 600 is 10 minutes and 108000 is 30 hours. For example,
        // 1800 seconds gives 300% of TimePlayed1 and 50% of TimePlayed2.
        float percentage = timePlayed / 600f;
        SubmitAchievement(percentage * 100f, AchievementId.TimePlayed1);
        percentage = timePlayed / 3600f;
        SubmitAchievement(percentage * 100f, AchievementId.TimePlayed2);
        percentage = timePlayed / 18000f;
        SubmitAchievement(percentage * 100f, AchievementId.TimePlayed3);
        percentage = timePlayed / 108000f;
        SubmitAchievement(percentage * 100f, AchievementId.TimePlayed4);
    }

    public void CheckPointsAchievements() {
        // Points from free play, time challenge and multiplayer are summed. For example, 150,000
        // points gives 50% of TotalPoints1 and 5% of TotalPoints2.
        int points = PrefsKeys.getTotalPointsFreePlay(0) + PrefsKeys.getTotalPointsTimeChallenge(0) + PrefsKeysMultiplayer.getTotalPointsMultiplayer(0);
        float percentage = points / 300000f;
        SubmitAchievement(percentage * 100f, AchievementId.TotalPoints1);
        percentage = points / 3000000f;
        SubmitAchievement(percentage * 100f, AchievementId.TotalPoints2);
        percentage = points / 30000000f;
        SubmitAchievement(percentage * 100f, AchievementId.TotalPoints3);
    }

    public void CheckGoldAchievements() {
        // Both collected and bought gold count toward the gold goals.
        int gold = PrefsKeysMain.getTotalGoldCollected() + PrefsKeysMain.getTotalGoldBought();
        float percentage = gold / 5000f;
        SubmitAchievement(percentage * 100f, AchievementId.TotalGold1);
        percentage = gold / 40000f;
        SubmitAchievement(percentage * 100f, AchievementId.TotalGold2);
        percentage = gold / 300000f;
        SubmitAchievement(percentage * 100f, AchievementId.TotalGold3);
    }

    public void CheckStarsAchievements() {
        int levelsCompleted = 0;
        int levelsReady3stars = 0;
        for (int i=0; i<Levels.Instance.levels.Count; i++) {
            LevelParams levelParams = Levels.Instance.levels[i].levelParams;
            if (Levels.Instance.getLevelPrefs(levelParams).stars > 0) {
                levelsCompleted++;
                SubmitAchievement(100, AchievementId.OneStarAnyLevel);
                // Only the level numbered 1001, part 0, of House type counts for
                // OneStarShopAtNight.
                if (levelParams.number == 1001 &&
                    levelParams.partNumber == 0 &&
                    levelParams.type == PrefsKeys.LevelType.House) {
                    SubmitAchievement(100, AchievementId.OneStarShopAtNight);
                }
                // A three-star level has already been counted in levelsCompleted above.
                if (Levels.Instance.getLevelPrefs(Levels.Instance.levels[i].levelParams).stars >= 3) {
                    levelsReady3stars++;
                    SubmitAchievement(100, AchievementId.EarnThreeStars1);
                }
            }
        }

        // Check achievements about finishing levels on stars
        float percentage = (float)levelsCompleted / (float)Levels.Instance.levels.Count;
        SubmitAchievement(100f * percentage, AchievementId.OneStarEachLevel);

        // For example, 3 three-star levels gives 60% of EarnThreeStars2; 5 or more unlocks it.
        percentage = (float)levelsReady3stars / 5f;
        SubmitAchievement(100f * percentage, AchievementId.EarnThreeStars2);
        percentage = (float)levelsReady3stars / (float)Levels.Instance.levels.Count;
        SubmitAchievement(100f * percentage, AchievementId.EarnThreeStars3);
    }

    public void UpdateAfterMultiplayerRound(CharacterData character, bool hasWon) {
        // Win totals and streaks change only on a win, so they are checked only then.
        if (hasWon) {
            CheckMultiplayerGamesWonAchievements();
            UpdateConditionalMultiplayerWins(character);
        }
        // Every round played adds to the played count, points, gold and time, so these are always
        // rechecked.
        CheckMultiplayerGamesPlayedAchievements();
        CheckPointsAchievements();
        CheckGoldAchievements();
        CheckTimePlayedAchievements();
    }

    public void CheckMultiplayerGamesPlayedAchievements() {
        int roundsCompleted = PrefsKeysMultiplayer.getMultiplayerRoundsCompleted(0);
        float percentage = roundsCompleted / 20f;
        SubmitAchievement(percentage * 100f, AchievementId.MultiplayerRoundsPlayed1);
        percentage = roundsCompleted / 100f;
        SubmitAchievement(percentage * 100f, AchievementId.MultiplayerRoundsPlayed2);
        percentage = roundsCompleted / 300f;
        SubmitAchievement(percentage * 100f, AchievementId.MultiplayerRoundsPlayed3);
    }

    public void CheckMultiplayerGamesWonAchievements() {
        int gamesWon = PrefsKeysMultiplayer.getMultiplayerRoundsWon(0);
        float percentage;
        if (gamesWon > 0) {
            SubmitAchievement(100f, AchievementId.MultiplayerWin);
            percentage = gamesWon / 20f;
            SubmitAchievement(percentage * 100f, AchievementId.MultiplayerRoundsWon1);
            percentage = gamesWon / 100f;
            SubmitAchievement(percentage * 100f, AchievementId.MultiplayerRoundsWon2);
            percentage = gamesWon / 300f;
            SubmitAchievement(percentage * 100f, AchievementId.MultiplayerRoundsWon3);
        }

        int winsInRow = PrefsKeysMultiplayer.getGamesWonInTheRow(0);
        // This uses the current streak, not the best one. For example, a streak of 2 gives 66.7%
        // of MultiplayerWinsInRow1 and nothing is unlocked.
        percentage = winsInRow / 3f;
        SubmitAchievement(percentage * 100f, AchievementId.MultiplayerWinsInRow1);
        percentage = winsInRow / 10f;
        SubmitAchievement(percentage * 100f, AchievementId.MultiplayerWinsInRow2);

        int levelsCompleted = 0;
        int availableLevels = 0;
        // Only levels available in multiplayer count, in both the numerator and the denominator.
        // For example, wins on 3 of 4 such levels gives 75%.
        for (int i = 0; i < Levels.Instance.levels.Count; i++) {
            if (Levels.Instance.levels[i].multiplayerParams.availableInMultiplayer) {
                availableLevels++;
                if (Levels.Instance.levels[i].levelPrefs.roundsWonMultiplayer > 0) {
                    levelsCompleted++;
                }
            }
        }
        percentage = (float)levelsCompleted / (float)availableLevels;
        SubmitAchievement(100f * percentage, AchievementId.MultiplayerWinEachLevel);
    }

    public void UpdateConditionalMultiplayerWins(CharacterData character) {
        // Each dog achievement matches two character numbers; any other character unlocks nothing
        // here.
        if (character.prefsParams.number == 12 ||
            character.prefsParams.number == 13) {
            SubmitAchievement(100f, AchievementId.MultiplayerWinCollie);
        } else if (character.prefsParams.number == 14 ||
            character.prefsParams.number == 15) {
            SubmitAchievement(100f, AchievementId.MultiplayerWinBulldog);
        } else if (character.prefsParams.number == 20 ||
            character.prefsParams.number == 21) {
            SubmitAchievement(100f, AchievementId.MultiplayerWinWolf);
        }
    }

    public void CheckStuffAchievements() {
        CheckCharacterAchievements();
        CheckHatAchievements();
        CheckCollarAchievements();
        CheckGlassesAchievements();
    }

    public void CheckHatAchievements() {
        for (int i = 0; i < StuffSingleton.Instance.hats.Count; i++) {
            // Hat numbers 7 and 5 map to Punk and Pirate. A hat counts only once it is unlocked.
            if (StuffSingleton.Instance.hats[i].prefsParams.number == 7 &&
                StuffSingleton.Instance.hats[i].prefsParams.unlocked) {
                SubmitAchievement(100f, AchievementId.Punk);
            }
            if (StuffSingleton.Instance.hats[i].prefsParams.number == 5 &&
                StuffSingleton.Instance.hats[i].prefsParams.unlocked) {
                SubmitAchievement(100f, AchievementId.Pirate);
            }
        }
    }

    public void CheckCollarAchievements() {
        
    }

    public void CheckGlassesAchievements() {
        for (int i = 0; i < StuffSingleton.Instance.glasses.Count; i++) {
            // The match is on the exact, case-sensitive display name.
            if (StuffSingleton.Instance.glasses[i].displayName.Equals("SwAg") &&
                StuffSingleton.Instance.glasses[i].prefsParams.unlocked) {
                SubmitAchievement(100f, AchievementId.Swag);
            }
        }
    }

    public void CheckCharacterAchievements() {
        int ownedCharacters = 0;
        // Only unlocked characters count as owned. For example, 4 owned gives 200% of DogsOwned1,
        // sent as 100, and 50% of DogsOwned2.
        for (int i=0; i<MainCharacters.Instance.characters.Count; i++) {
            if (MainCharacters.Instance.characters[i].prefsParams.unlocked)
                ownedCharacters++;
        }
        float percentage = (float)ownedCharacters / 2f;
        SubmitAchievement(percentage * 100f, AchievementId.DogsOwned1);
        percentage = (float)ownedCharacters / 8f;
        SubmitAchievement(percentage * 100f, AchievementId.DogsOwned2);
        percentage = (float)ownedCharacters / 20f;
        SubmitAchievement(percentage * 100f, AchievementId.DogsOwned3);
    }

    static void SetUpDictionary()
    {
    }
    static bool IsAchievementIncremental(AchievementId achievementId)
    {
        return false;
    }
}
