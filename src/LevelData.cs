/*
 * Describes one level as Unity serializes it: the scene to load, reward amounts, star thresholds
 * and rewards; Levels keeps a list of these, matches them by levelParams, compares scores against
 * pointsOneStar, pointsTwoStar and pointsThreeStar, and replaces levelPrefs from PrefsKeys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class LevelData
{
    #region Data

    public string displayName;

    public string sceneName;

    public int gold;

    public int gems;

	public int pointsStartGivingGold;

	public int pointsForOneGold;

	public int pointsOneStar;
	
	public int pointsTwoStar;

	public int pointsThreeStar;

    public bool goldInsteadGemsForStars;

    public int gemsOneStar;
    
    public int gemsTwoStar;
    
    public int gemsThreeStar;
    
    public bool unlockedByDefault;
    
    [SerializeField]
	public LevelParams levelParams;

    [SerializeField]
    public LevelPrefs levelPrefs;

    public List<RewardData> rewards;

    public MultiplayerLevelStats multiplayerParams;
    
    public float pointMultiplier = 1.0f;

    #endregion
}
