/*
 * Setting calculate, even in edit mode, makes the next Update run once. It writes the tier flags
 * to MatchmakingConfigData and the rounds-won count and hacker flag to multiplayer prefs. It then
 * fills charPower and tier from the selected character.
 */
using UnityEngine;
[ExecuteInEditMode]
public class TestPrefsSetter : MonoBehaviour {

	public bool calculate;
	public int multiGamesWon;
	public int selectedCharacter;
	public float charPower;
	public Tier tier;
	public bool tier1 = true;
	public bool tier3 = true;
	public bool isHacker = true;
	public string sep = "RESULTS_BELOW";


	void Update() {
		if (calculate) {
			calculate = false;
			MatchmakingConfigData.tier1enabled = tier1;
			MatchmakingConfigData.tier3enabled = tier3;
			PrefsKeysMultiplayer.setMultiplayerRoundsWon(multiGamesWon);
			PrefsKeysMultiplayer.setIsHacker(isHacker);

			charPower = PlayerTierManager.getCharacterStrength(MainCharacters.Instance.characters[selectedCharacter]);
			tier = PlayerTierManager.getTierForPlayer(charPower);
		}
	}
}
