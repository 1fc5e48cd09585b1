using UnityEngine;

/// <summary>
/// Puts the player in a matchmaking tier from the selected character's strength and the
/// multiplayer rounds won, with the limits in MatchmakingConfigData for the current region.
/// </summary>
public static class PlayerTierManager
{
	/// <summary>
	/// The attack power the character stats bar shows before scaling: the square root of attack
	/// force times mass. For example, force 350 and mass 350 give 350.
	/// </summary>
	public static float getCharacterStrength(CharacterData character)
	{
		if (character == null || character.attackStats == null)
		{
			return 0f;
		}
		float power = character.attackStats.force * character.mass;
		if (power <= 0)
		{
			return 0f;
		}
		return Mathf.Sqrt(power);
	}

	/// <summary>
	/// The tier of the character selected now.
	/// </summary>
	public static Tier getTierForPlayer()
	{
		int selected = PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character);
		if (selected < 0 || selected >= MainCharacters.Instance.characters.Count)
		{
			selected = 0;
		}
		return getTierForPlayer(getCharacterStrength(MainCharacters.Instance.characters[selected]));
	}

	/// <summary>
	/// Hackers first; then tier 1 for beginners (few rounds won with a character not above the
	/// power limit that goes with them), tier 3 for strong characters, tier 2 for the rest. Tiers
	/// 1 and 3 only apply where they are enabled for the region.
	/// </summary>
	public static Tier getTierForPlayer(float characterStrength)
	{
		if (PrefsKeysMultiplayer.getIsHacker())
		{
			return Tier.Hackers;
		}

		string region = NetworkUtils.CurrentRegion;
		int roundsWon = PrefsKeysMultiplayer.getMultiplayerRoundsWon();

		if (MatchmakingConfigData.GetTier1Enabled(region))
		{
			if ((roundsWon <= MatchmakingConfigData.maxGamesWonTier1A && characterStrength <= MatchmakingConfigData.maxCharacterPowerTier1A) ||
			    (roundsWon <= MatchmakingConfigData.maxGamesWonTier1B && characterStrength <= MatchmakingConfigData.maxCharacterPowerTier1B))
			{
				return Tier.Tier1;
			}
		}

		if (MatchmakingConfigData.GetTier3Enabled(region) && characterStrength >= MatchmakingConfigData.minCharacterPowerTier3)
		{
			return Tier.Tier3;
		}

		return Tier.Tier2;
	}
}
