/*
 * Decides whether the player should be pushed to buy a stronger character, and persists that
 * decision. checkConditions reads the active level: on the first forced level it targets character
 * 1, and from the second forced level's number onward it targets character 2 if the player can
 * afford it. It sets shouldPopupAppear and the force flags. savePrefs writes the target index and
 * forcing flag to prefs. checkDogCondition clears them once the target is selected or a later
 * character is unlocked.
 */
using UnityEngine;

static class TimeToUpgradeController {
	
	private const bool DEBUG = false;
	
	static LevelParams FORCED_LEVEL_FIRST = new LevelParams(PrefsKeys.LevelType.Garden, 0, 0);
	static LevelParams FORCED_LEVEL_SECOND = new LevelParams(PrefsKeys.LevelType.Garden, 2, 0);
	
	private const bool UPGRADE_POPUP_ENABLED = true;
	private static bool shouldPopupAppear = false;
	
	private static bool goldCondition = false;

	/// <summary>
	/// Static flags that last only for the session. Once set, checkConditions stops forcing that
	/// target without checking it again.
	/// </summary>
	private static bool catBought = false;
	private static bool catBought_FIRST = false;
	private static bool catBought_SECOND = false;
	
	public const int CHARACTER_FORCED_INDEX_FIRST = 1;
	public const int CHARACTER_FORCED_INDEX_SECOND = 2;
	
	/// <summary>
	/// The force flags change only when a branch runs to its end, so early returns keep their
	/// previous values. shouldPopupAppear decides whether those values count.
	/// </summary>
	public static bool forceFirstCharacter = false;
	public static bool forceSecondCharacter = false;
	
	public static bool shouldAppear() {
		return shouldPopupAppear && (forceFirstCharacter || forceSecondCharacter);
	}
	
	public static bool shouldAppearOnStart() {
		// Only the first target is offered at start, and not after it has been marked bought this
		// session.
		return shouldPopupAppear && !catBought_FIRST && forceFirstCharacter;
	}
	
	
	///////////////////////////
	//CONDITIONS
	/// <summary>
	/// Checks the conditions, if upgrade popup may appear.
	/// </summary>
	/// <param name="currentGold">Current gold, if (&amp; in game) or (&lt;=0, if in main menu)</param>
	public static void checkConditions(int currentGold = 0) {
		// Once prefs record that the popup was shown, nothing is forced again.
		if(PrefsKeys.getTimeToUpgradeShown()) {
			shouldPopupAppear = false;
			return;
		}
		
		if(GameState.Instance.timeChallenge || GameState.Instance.timeChallengeStarting) {
			shouldPopupAppear = false;
			return;
		}
		
		// The first check matches the type, number and part of FORCED_LEVEL_FIRST. The second
		// compares only the level number, ignoring type and part.
		if(Levels.Instance.getActiveLevel().type == FORCED_LEVEL_FIRST.type 
			&& Levels.Instance.getActiveLevel().number == FORCED_LEVEL_FIRST.number 
			&& Levels.Instance.getActiveLevel().partNumber == FORCED_LEVEL_FIRST.partNumber) {
			//FORCING FIRST
			if(catBought_FIRST) {
				shouldPopupAppear = false;
				return;
			}
			
			if(playerUsingCharacterToForce(CHARACTER_FORCED_INDEX_FIRST)) {
				catBought_FIRST = true;
				shouldPopupAppear = false;
				return;
			}
			
			if(playerUnlockedBetterCharacter(CHARACTER_FORCED_INDEX_FIRST)) {
				catBought_FIRST = true;
				shouldPopupAppear = false;
				return;
			}
			
			// Forcing the first target clears the second, so a complete pass leaves at most one
			// force flag set.
			forceFirstCharacter = true;
			forceSecondCharacter = false;
		}
		else if(Levels.Instance.getActiveLevel().number >= FORCED_LEVEL_SECOND.number) {
			//FORCING SECOND
			if(catBought_SECOND) {
				shouldPopupAppear = false;
				return;
			}
			
			if(playerUsingCharacterToForce(CHARACTER_FORCED_INDEX_SECOND)) {
				catBought_SECOND = true;
				shouldPopupAppear = false;
				return;
			}
			
			if(playerUnlockedBetterCharacter(CHARACTER_FORCED_INDEX_FIRST)) {
				catBought_SECOND = true;
				shouldPopupAppear = false;
				return;
			}
			
			// Example: character 2 costs 500 and the player holds 400, so the popup stays off and
			// the force flags keep their previous values.
			if(!checkGoldCondition(currentGold, CHARACTER_FORCED_INDEX_SECOND)) {
				shouldPopupAppear = false;
				return;
			}
			
			forceFirstCharacter = false;
			forceSecondCharacter = true;
		}
		else {
			//NONE, leave as is...
			shouldPopupAppear = false;
			return;
		}
		
		shouldPopupAppear = true;
	}
	
	/////////////////////
	//HELPER FUNCTIONS
	private static bool playerUsingCharacterToForce(int forcedCharacterIndex) {
		// True only when the saved selection is the target and that character is unlocked.
		int selectedIndex = PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Cat);
		if(selectedIndex == forcedCharacterIndex 
			&& MainCharacters.Instance.characters[selectedIndex].prefsParams.unlocked)
			return true;
		return false;
	}
	
	private static bool playerUnlockedBetterCharacter(int forcedCharacterIndex) {
		//CHECKING **ALL** CHARACTERS
		for(int i = 0; i < MainCharacters.Instance.characters.Count; i++) {
			if(i > forcedCharacterIndex && MainCharacters.Instance.characters[i].prefsParams.unlocked)
				return true;
		}
		return false;
	}

	private static bool checkGoldCondition(int currentGold, int catIndex) {
		// A positive in-game gold amount takes precedence. Zero or less falls back to the saved
		// balance, which is the main-menu case.
		if(currentGold > 0) {
			if(currentGold < MainCharacters.Instance.characters[catIndex].gold)
				return false;
			return true;
		}
		else {
			if(PrefsKeysMain.getGold() < MainCharacters.Instance.characters[catIndex].gold)
				return false;
			return true;
		}
	}
	
	//////////////////////////////
	//MANAGE PREFS
	public static void savePrefs() {
		// Either a target index with forcing on, or -1 with forcing off, is written.
		if(shouldPopupAppear) {
			if(forceFirstCharacter) {
				PrefsKeys.setCharacterForceToBuyIndex(CHARACTER_FORCED_INDEX_FIRST);
				PrefsKeys.setForceingCharacterUpgrade(true);
			} else if(forceSecondCharacter) {
				PrefsKeys.setCharacterForceToBuyIndex(CHARACTER_FORCED_INDEX_SECOND);
				PrefsKeys.setForceingCharacterUpgrade(true);
			}else {
				PrefsKeys.setForceingCharacterUpgrade(false);
				PrefsKeys.setCharacterForceToBuyIndex(-1);
			}
		} else {
			PrefsKeys.setForceingCharacterUpgrade(false);
			PrefsKeys.setCharacterForceToBuyIndex(-1);
		}
	}

	public static void checkDogCondition() {
		//IF CATS 1 OR 2 ARE AVAILABLE TO PLAYER
		// - FORCE BUYING IS DISABLED
		
		int forceIndex = PrefsKeys.getCharacterForceToBuyIndex(-1);
		// When no target is stored (-1), any unlocked character makes the second check true, and
		// the already-cleared values are simply written again.
		if(playerUsingCharacterToForce(forceIndex) || playerUnlockedBetterCharacter(forceIndex)) {
			PrefsKeys.setForceingCharacterUpgrade(false);
			PrefsKeys.setCharacterForceToBuyIndex(-1);
		}
	}
}
