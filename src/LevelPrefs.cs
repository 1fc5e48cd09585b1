/*
 * Holds one level's saved progress, which Levels loads and saves through PrefsKeys; a positive gap
 * of timeChallengesFinished over lastNewStarAchievedTCFinished means runs finished since the last
 * new star.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelPrefs
{
    public bool initialized;
    public bool unlocked;
    public bool purchased;
    public bool played;



    public long lastPlayedTime;

    public int record;

    public int stars;

    public int timesPlayed;

    public float totalTime;
    
    public int timeChallengesStarted;
    
    public int timeChallengesFinished;
    
    public int lastNewStarAchievedTCFinished;

    public int roundsStartedMultiplayer;
    
    public int roundsFinishedMultiplayer;
    
    public int roundsWonMultiplayer;

    public int gamesStartedMultiplayer;
}
