using UnityEngine;

/// <summary>
/// Daily bonus rewards: days 1 to 4 give BASE_GOLD_REWARD plus GOLD_PER_DAY for each day after the
/// first, day 5 gives BASE_GEMS_REWARD gems. Remote config overwrites these.
/// </summary>
public static class DailyBonusConfig
{
	public static bool DAILY_BONUS_ENABLED = true;
	public static int BASE_GOLD_REWARD = 100;
	public static int GOLD_PER_DAY = 50;
	public static int BASE_GEMS_REWARD = 2;
}
