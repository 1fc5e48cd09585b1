/*
 * Serializable reward description: a type plus money amounts with minimums, a stuff type and
 * index, level parameters and unlock thresholds.
 */
using UnityEngine;

[System.Serializable]
public class RewardData{
	public enum RewardType{None, Money, Level, Stuff}
	
	public RewardType type;
	public bool resourcesRandom;
	public int gold; 
	public int  gems;
	public int minGold;
	public int minGems;
	public PrefsKeys.StuffType stuffType;
	public int stuffIndex;
	
	public LevelParams levelParams;

	public int pointsToUnlock;
	public int starsToUnlock;
}
