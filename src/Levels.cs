/*
 * Keeps the scene-wide list of LevelData and which entry is active, found through the Instance
 * singleton. Levels are matched by type, number and part number in getLevelIndex, which returns -1
 * when none match, and most methods guard on that. loadLevel records the door-from, door-to,
 * selected level and time-challenge flag in PrefsKeys before switching scenes. The remaining
 * methods move each level's LevelPrefs to and from PrefsKeys, and work out rewards, unlocks and
 * which level to suggest next from star thresholds and time-challenge counts.
 */
using UnityEngine;
using System.Collections.Generic;

public class Levels : MonoBehaviour
{
	private static Levels instance;

	public List<LevelData> levels;
	
	/// <summary>
	/// -1 means no level is selected; loadLevel and loadDataFromPrefs set it from getLevelIndex, so
	/// an unknown level also leaves -1.
	/// </summary>
	public int activeLevelIndex = -1;
	
	public bool isLevelActive = false;



	/// <summary>
	/// Returned by getLastUnfinishedAttemptedLevel when the level list is null or empty.
	/// </summary>
	public LevelParams firstLevelParams;
	public LevelParams firstNightModeLevelParams;
	
	
	/// <summary>
	/// Resolved lazily from a scene object named "Levels", which is then kept across scene loads;
	/// when no such object exists the getter returns null.
	/// </summary>
	public static Levels Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject singletonGO = GameObject.Find("Levels");
				if (singletonGO != null)
				{
					DontDestroyOnLoad(singletonGO);
					Levels levels = singletonGO.GetComponent<Levels>();
					if (levels != null)
					{
						instance = levels;
					}
					else
					{
						levels = singletonGO.AddComponent<Levels>();
					}
				}
			}

			return instance;
		}
	}



    	
	/// <summary>
	/// Needs a valid activeLevelIndex; stores the level being left as the door-from point and as
	/// the previous level, which getIfLastAttemptWasAFailure later reads.
	/// </summary>
	public void unloadLevel()
	{
			PrefsKeys.setDoorPointFrom(levels[activeLevelIndex].levelParams);
			PrefsKeys.setLevelPreviousPlayed(levels[activeLevelIndex].levelParams);
			isLevelActive = false;
    }


	/// <summary>
	/// Saves the door points and selection before changing activeLevelIndex, so unloadLevel still
	/// records the level being left.
	/// </summary>
	public void loadLevel(LevelParams levelParams, bool useLoadingScene, bool timeChallengeOn)
	{
		
        if (isLevelActive)
        {
            SoundManager.StopMusic();
            unloadLevel();
        }
        else
        {
            // With no level active, the door-from point is the None, 0, 0 marker.
            PrefsKeys.setDoorPointFrom(new LevelParams(PrefsKeys.LevelType.None, 0, 0));  
        }

        PrefsKeys.setDoorPointTo(levelParams);
        PrefsKeys.setLevelSelected(levelParams);
	    // levelParams must be in levels; otherwise the index is -1 and loading the selected scene
	    // throws.
	    activeLevelIndex = getLevelIndex(levelParams);
        isLevelActive = true;
        PrefsKeys.setTimeChallengeActive(timeChallengeOn);

        // With a loading scene, only the scene named by SceneManager.loading is loaded here; the
        // chosen level stays in activeLevelIndex and PrefsKeys.
        if (useLoadingScene)
        {
            Application.LoadLevel(SceneManager.loading);
        }
        else
        {
            actualLoadSelectedLevel();
        }
	}
    
    public void actualLoadLevel(LevelParams levelParams)
    {
        Application.LoadLevel(Levels.Instance.levels[getLevelIndex(levelParams)].sceneName);
    }

    public void actualLoadSelectedLevel()
    {
        Application.LoadLevel(Levels.Instance.levels[activeLevelIndex].sceneName);
    }


    public string getSelectedLevelScene()
    {
        return Levels.Instance.levels[activeLevelIndex].sceneName;

    }

    /// <summary>
    /// Returns the text "error" rather than null when the level is not in the list.
    /// </summary>
    public string getLevelScene(LevelParams levelParams)
    {
        int index = getLevelIndex(levelParams);

	    if (index >= 0 && index < Levels.Instance.levels.Count)
	    {
			return Levels.Instance.levels[index].sceneName;
        }
            return "error";

    }


    /// <summary>
    /// Linear search returning the first entry whose three fields all match, or -1.
    /// </summary>
    public int getLevelIndex(LevelParams levelParams)
    {
        for (int i = levels.Count, j = 0; j < i; j++)
        {
            if ((levelParams.partNumber == levels[j].levelParams.partNumber) && (levelParams.type == levels[j].levelParams.type)
                && (levelParams.number == levels[j].levelParams.number))
            {
                return j;
            }
        }

   

        return -1;
    }

    /// <summary>
    /// When nothing is active this returns a fresh LevelData that is not stored, so changes to it
    /// are lost.
    /// </summary>
    public LevelData getActiveLevelData()
    {
        if (activeLevelIndex >= 0)
        {
            return levels[activeLevelIndex];
        }
        else
        {
            return new LevelData();
        }



    }

    /// <summary>
    /// Falls back to House, 1, 0 when no level is active.
    /// </summary>
    public LevelParams getActiveLevel()
    {
        if (activeLevelIndex >= 0)
        {
            return levels[activeLevelIndex].levelParams;
        }
        else
        {
            return new LevelParams(PrefsKeys.LevelType.House, 1, 0);
        }
    }

    /// <summary>
    /// An unknown level passes -1, which the int overload logs as an error and ignores.
    /// </summary>
    public void loadLevelData(LevelParams levelParams)
    {
        int levelIdx = getLevelIndex(levelParams);
        loadLevelData(levelIdx);
    }
	public void loadActiveLevelData()
	{
		loadLevelData(activeLevelIndex);
	}
    public void loadLevelData(int levelIndex)
    {
        if (levelIndex >= levels.Count || levelIndex < 0)
        {
            Debug.LogError("Levels.loadLevelData  : levels index is out of range");
            return;
        }

        levels[levelIndex].levelPrefs = PrefsKeys.loadLevelData(levels[levelIndex].levelParams);
    }

    /// <summary>
    /// Returns the stored object itself, so edits change the list; an unknown level gets a fresh,
    /// unstored LevelData.
    /// </summary>
    public LevelData getLevelData(LevelParams level)
    {
        int index = getLevelIndex(level);

        LevelData ld = new LevelData();

		if (index >= 0 && index < levels.Count)
        {
            ld = levels[index];
        }

        return ld;

    }

    public LevelPrefs getLevelPrefs(LevelParams level)
    {
        int index = getLevelIndex(level);

        LevelPrefs lp = new LevelPrefs();

        if (index >= 0 && index < levels.Count)
        {
            lp = levels[index].levelPrefs;
        }

        return lp;
    }


    /// <summary>
    /// Compares makeString keys and returns the stored LevelParams, or null when no key matches.
    /// </summary>
    public LevelParams getLevelByString(string levelParamsString)
    {
        for (int i = levels.Count, j = 0; j < i; j++)
        {
            if (levels[j].levelParams.makeString() == levelParamsString)
            {
                return levels[j].levelParams;
            }
        }

        return null;
    }

    /// <summary>
    /// Loads every level's prefs, then restores activeLevelIndex from the saved selected level; it
    /// becomes -1 if that level is no longer listed.
    /// </summary>
    public void loadDataFromPrefs()
    {
        for (int i = levels.Count, j = 0; j < i; j++)
        {
            levels[j].levelPrefs = PrefsKeys.loadLevelData(levels[j].levelParams);
      
        }

        LevelParams active = PrefsKeys.getLevelSelected();

        activeLevelIndex = getLevelIndex(active);
    }

    public void loadDataFromPrefs(LevelParams level)
    {
        int levelIndex = getLevelIndex(level);
        if (levelIndex >= 0 && levelIndex < levels.Count)
        {
            levels[levelIndex].levelPrefs = PrefsKeys.loadLevelData(levels[levelIndex].levelParams);   
        }
        else
        {
            Debug.LogWarning("Levels, loadLevelFromPrefs(), level ["+levelIndex+"] < 0 or >= levels.Count!");
        }
    }

    public void saveLevelDataToPrefs(LevelParams level)
    {
        int levelIndex = getLevelIndex(level);
        if (levelIndex >= 0 && levelIndex < levels.Count)
        {
            PrefsKeys.saveLevelData(levels[levelIndex]);
        }
        else
        {
            Debug.LogWarning("Levels, saveLevelDataToPrefs(), level [" + levelIndex + "] < 0 or >= levels.Count!");
        }

    }

    public void saveLevelsDataToPrefs()
    {
        for (int i = levels.Count, j = 0; j < i; j++)
        {
            PrefsKeys.saveLevelData(levels[j]);
        }
    }

	/// <summary>
	/// Finds the first reward of type Level, in any level, that points at levelToUnlock, and
	/// reports its star and point thresholds and the level holding it.
	/// </summary>
	public bool findUnlockRequirements(LevelParams levelToUnlock, out LevelUnlockRequirments unlockRequirements)
	{
		// Assigned before any return so the out value is always set; on false it keeps
		// levelToUnlock and two zeros.
		unlockRequirements = new LevelUnlockRequirments(levelToUnlock, 0, 0);
		

        if (levels == null)
        {
            return false;
        }

        int levelCount = levels.Count;
        if (levels.Count < 1)
        {
            return false;
        }


		for (int i = 0; i < levelCount; i++)
		{
			if (levels[i].rewards != null)
			{
				if (levels[i].rewards.Count > 0)
				{
					foreach (RewardData rewardData in levels[i].rewards)
					{
						if (rewardData.type == RewardData.RewardType.Level && 
						    rewardData.levelParams.type == levelToUnlock.type && 
						    rewardData.levelParams.number == levelToUnlock.number &&
						    rewardData.levelParams.partNumber == levelToUnlock.partNumber)
						{
							unlockRequirements.stars = rewardData.starsToUnlock;
							unlockRequirements.points = rewardData.pointsToUnlock;
							unlockRequirements.level = levels[i].levelParams;
							return true;
						}
						
						
					}
				}   
			}

		}
		return false;
	}

    public LevelParams getLastUnfinishedAttemptedLevel()
    {
        if (levels == null)
        {
            return firstLevelParams;
        }

        if (levels.Count < 1)
        {
            return firstLevelParams;
        }

        // Three passes, each scanning from the last level down, so a higher index wins inside a
        // pass and any match in an earlier pass beats the later ones.
        int levelCount = levels.Count;

        //find first level that has timechallenges but no finished game Stars = 0
        for (int i = levelCount - 1; i >= 0; i--)
        {
            // First choice: a level with no stars that has at least one finished time challenge.
            if (levels[i].levelPrefs.stars < 1 && levels[i].levelPrefs.timeChallengesFinished > 0)
            {
                return levels[i].levelParams;
            }
        }
        // Next, a one-star level with runs finished since its last new star; for example, stars 1,
        // finished 5, lastNew 3 gives 2 and qualifies.
        for (int i = levelCount - 1; i >= 0; i--)
        {
            if (levels[i].levelPrefs.stars == 1 && (levels[i].levelPrefs.timeChallengesFinished - levels[i].levelPrefs.lastNewStarAchievedTCFinished) > 0)
            {
                return levels[i].levelParams;
            }
        }
        // Then the same check for two-star levels; three-star levels are never picked.
        for (int i = levelCount - 1; i >= 0; i--)
        {
            if (levels[i].levelPrefs.stars == 2 && (levels[i].levelPrefs.timeChallengesFinished - levels[i].levelPrefs.lastNewStarAchievedTCFinished) > 0)
            {
                return levels[i].levelParams;
            }
        }

        // With no match, the first listed level is suggested.
        return levels[0].levelParams;
    }

    /// <summary>
    /// Passes false, so any shortfall below three stars counts as a failure.
    /// </summary>
    public bool getIfLastAttemptWasAFailure()
    {
        return (getIfLevelFailed(PrefsKeys.getLevelPreviousPlayed(), false));
    }

    /// <summary>
    /// Unknown levels count as not failed.
    /// </summary>
    public bool getIfLevelFailed( LevelParams level, bool oneStarOnly = true)
    {
        int index = getLevelIndex(level);

        if (index >= 0 && index < levels.Count)
        {



            // Only levels with time challenges finished since the last new star can count as
            // failed.
            if ((levels[index].levelPrefs.timeChallengesFinished - levels[index].levelPrefs.lastNewStarAchievedTCFinished) > 0)
            {
                // With oneStarOnly the limit is 1, meaning no stars yet; otherwise 3. For example,
                // stars 2 with finished 6 and lastNew 4 fails only when oneStarOnly is false.
                if (levels[index].levelPrefs.stars < (oneStarOnly ? 1 : 3))
                {
                    return true;
                }
            }

            return false;
        }
        return false;
    }


    /// <summary>
    /// Returns rewards whose point or star threshold is crossed by going from prevRecord and
    /// prevStars to newRecord; an unknown level gives an empty list.
    /// </summary>
    public List<RewardData> getRewardsFromScore(int prevRecord, int prevStars, int newRecord, LevelParams level)
    {
        List<RewardData> rewardsToUnlock = new List<RewardData>();


        int index = getLevelIndex(level);

        if (index >= 0 && index < levels.Count)
        {
            int rewardsCount = levels[index].rewards.Count;

            int newStars = 0;

            // Stars come from the highest threshold reached; with thresholds 100, 200 and 300, a
            // record of 250 gives 2 and 90 gives 0.
            if (newRecord >= levels[index].pointsThreeStar)
            {
                newStars = 3;
            }
            else
            {
                if (newRecord >= levels[index].pointsTwoStar)
                {
                    newStars = 2;
                }
            }
            if (newStars == 0 && newRecord >= levels[index].pointsOneStar)
            {

                newStars = 1;
            }

  

            foreach (RewardData data in levels[index].rewards)
            {
				// A threshold of 0 disables that test, and the strict lower bound stops a reward
				// from being reported again once it has been crossed.
				if ((data.pointsToUnlock != 0 && data.pointsToUnlock <= newRecord && data.pointsToUnlock > prevRecord) || 
				    (data.starsToUnlock != 0 && data.starsToUnlock <= newStars && data.starsToUnlock > prevStars))
                {
                    rewardsToUnlock.Add(data);
                }
            }

        }

        return rewardsToUnlock;
    }

	/// <summary>
	/// Replays each level's saved record from zero, so every reward the record already reaches is
	/// returned again; it only ever sets unlocked, never clears it.
	/// </summary>
	public void RecheckUnlockRequirements()
	{
        int levelCount = levels.Count;

        List<RewardData> rewardsToUnlock = new List<RewardData>();

        for(int i = 0; i < levelCount; i++)
        {
            rewardsToUnlock = getRewardsFromScore(0, 0, PrefsKeys.getLevelKeyInt(levels[i].levelParams, PrefsKeys.LevelKey.Record), levels[i].levelParams);

            if (rewardsToUnlock != null)
            {
                if (rewardsToUnlock.Count > 0)
                {
                    for (int j = 0; j < rewardsToUnlock.Count; j++)
                    {
                        // The target level must be in levels, since its index is used without a
                        // range check; the flag is written both in memory and to PrefsKeys so the
                        // two agree.
                        if (rewardsToUnlock[j].type == RewardData.RewardType.Level && rewardsToUnlock[j].levelParams.type != PrefsKeys.LevelType.None)
                        {
                            int levelIndex = getLevelIndex(rewardsToUnlock[j].levelParams);
                            
                            levels[getLevelIndex(rewardsToUnlock[j].levelParams)].levelPrefs.unlocked = true;
                            PrefsKeys.setLevelKeyBool(rewardsToUnlock[j].levelParams, PrefsKeys.LevelKey.Unlocked, true);


                        }

                    }
                }
            }

        }
   }

}
