using UnityEngine;

/// <summary>
/// Gold for a multiplayer round: goldPerPlayer for each player placed below, given only to a score
/// of at least the level's required points. In a round drawn for gems (gemsProbability, with at
/// least minPlayersForGems players) the gold is paid as gems instead, one per goldPerGem gold.
/// </summary>
public static class MultiplayerGameRewards
{
	public static int goldPerPlayer = 250;
	public static float goldPerGem = 225f;
	/// <summary>
	/// Chance of a gems round: 0.2 means 20 percent.
	/// </summary>
	public static float gemsProbability = 0.2f;
	public static int minPlayersForGems = 4;

	public static bool checkIfAwardGems()
	{
		return Random.value < gemsProbability;
	}

	/// <summary>
	/// place is one-based; e.g. 4 players, place 1: 750 gold, or 3 gems in a gems round.
	/// </summary>
	public static RewardData getRewardForPlace(int place, int maxPlayers, int pointsRequired, int score, bool rewardGems)
	{
		RewardData reward = new RewardData();
		reward.type = RewardData.RewardType.None;
		if (score < pointsRequired)
		{
			return reward;
		}

		reward.type = RewardData.RewardType.Money;
		int gold = goldPerPlayer * Mathf.Max(0, maxPlayers - place);
		if (rewardGems && maxPlayers >= minPlayersForGems && goldPerGem > 0f)
		{
			reward.gems = Mathf.FloorToInt(gold / goldPerGem);
		}
		if (reward.gems == 0)
		{
			reward.gold = gold;
		}
		return reward;
	}
}
