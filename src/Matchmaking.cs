using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Which levels quick play may match on: those open to multiplayer that the player has unlocked, or
/// any of them where the region lets players join locked levels (MultiplayerConfigData).
/// </summary>
public static class Matchmaking
{
	public static List<LevelParams> getAvailableLevels()
	{
		bool lockedAllowed = MultiplayerConfigData.GetCanConnectToLockedLevels(NetworkUtils.CurrentRegion);
		List<LevelParams> available = new List<LevelParams>();
		foreach (LevelData level in Levels.Instance.levels)
		{
			if (level.multiplayerParams != null && level.multiplayerParams.availableInMultiplayer && (lockedAllowed || level.levelPrefs.unlocked))
			{
				available.Add(level.levelParams);
			}
		}
		return available;
	}

	/// <summary>
	/// One of the available levels, drawn with the weights of their randomRoomProbability (all equal
	/// when every weight is 0); the first level when none is available.
	/// </summary>
	public static LevelParams getRandomLevel()
	{
		List<LevelParams> available = getAvailableLevels();
		if (available.Count == 0)
		{
			return Levels.Instance.firstLevelParams;
		}
		float total = 0f;
		foreach (LevelParams level in available)
		{
			total += Mathf.Max(0f, Levels.Instance.getLevelData(level).multiplayerParams.randomRoomProbability);
		}
		if (total <= 0f)
		{
			return available[Random.Range(0, available.Count)];
		}
		float draw = Random.value * total;
		foreach (LevelParams level in available)
		{
			draw -= Mathf.Max(0f, Levels.Instance.getLevelData(level).multiplayerParams.randomRoomProbability);
			if (draw < 0f)
			{
				return level;
			}
		}
		return available[available.Count - 1];
	}
}
