/*
 * Moves saved character unlocks to new ids once, when an upgrade goes from a version below 1500 to
 * one above 1600. The entry method resets two parallel lists, a helper fills them from unlocked
 * old ids, and then the old unlocks are cleared before the new ones are set and character data is
 * reloaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterPrefsFix : MonoBehaviour {

	/// <summary>
	/// Entry i here pairs with entry i of newCharactersToAdd, e.g. old 10 maps to new 16.
	/// </summary>
	static List<int> oldCharactersToRemove;
	static List<int> newCharactersToAdd;

	public static void unfuckCharactersPrefs() {
		// The helpers only append, so both lists must be created here before either helper runs.
		oldCharactersToRemove = new List <int> ();
		newCharactersToAdd = new List<int> ();
		if (PrefsKeysMain.getCurrentVersion(1000) != PrefsKeysMain.getLastVersion(1000)) {
			if (PrefsKeysMain.getLastVersion(1000) > 0) {
				// Example: last 1400 and current 1700 run the migration, while a last version of 0
				// means no earlier launch and is skipped above.
				if (PrefsKeysMain.getCurrentVersion(1000) > 1600 && PrefsKeysMain.getLastVersion(1000) < 1500) { //character change
					translateCharactersForOld ();
					MainCharacters.Instance.loadDataFromPrefs();
				}
			}
		}
	}

	static void getListOfOldCharacters() {
		if (PrefsKeys.getStuffParams(PrefsKeys.StuffType.Character, 7).unlocked) {
			oldCharactersToRemove.Add(7);
			newCharactersToAdd.Add(12);
		}
		if (PrefsKeys.getStuffParams(PrefsKeys.StuffType.Character, 8).unlocked) {
			oldCharactersToRemove.Add(8);
			newCharactersToAdd.Add(13);
		}
		if (PrefsKeys.getStuffParams(PrefsKeys.StuffType.Character, 9).unlocked) {
			oldCharactersToRemove.Add(9);
			newCharactersToAdd.Add(14);
		}
		if (PrefsKeys.getStuffParams(PrefsKeys.StuffType.Character, 10).unlocked) {
			oldCharactersToRemove.Add(10);
			newCharactersToAdd.Add(16);
		}
		if (PrefsKeys.getStuffParams(PrefsKeys.StuffType.Character, 11).unlocked) {
			oldCharactersToRemove.Add(11);
			newCharactersToAdd.Add(20);
		}
		if (PrefsKeys.getStuffParams(PrefsKeys.StuffType.Character, 12).unlocked) {
			oldCharactersToRemove.Add(12);
			newCharactersToAdd.Add(21);
		}
	}

	static void translateCharactersForOld() {
		getListOfOldCharacters();
		// Clearing comes first because 12 is also the new id for old 7, so it must not be cleared
		// after being set.
		for (int i = 0; i < oldCharactersToRemove.Count; i++) {
			if (oldCharactersToRemove[i] == 12) { //gingerBiker is in characters 12 and 21, therefore we shouldn't remove gingerBiker
				if (newCharactersToAdd.Contains(12)) {
					PrefsKeys.saveStuffKey(PrefsKeys.StuffType.Character, oldCharactersToRemove[i], PrefsKeys.StuffKey.Unlocked, false);
				}
			} else {
				PrefsKeys.saveStuffKey(PrefsKeys.StuffType.Character, oldCharactersToRemove[i], PrefsKeys.StuffKey.Unlocked, false);
			}
		}
		for (int i = 0; i < newCharactersToAdd.Count; i++) {
			PrefsKeys.saveStuffKey(PrefsKeys.StuffType.Character, newCharactersToAdd[i], PrefsKeys.StuffKey.Unlocked, true);
		}
	}

	static void duplicateCharactersForOld() {
		StaticHelpers.Log ("duplicateCharactersForOld");
		getListOfOldCharacters();
		// Sets the new ids without clearing the old ones, so both stay unlocked.
		for (int i = 0; i < newCharactersToAdd.Count; i++) {
			PrefsKeys.saveStuffKey(PrefsKeys.StuffType.Character, newCharactersToAdd[i], PrefsKeys.StuffKey.Unlocked, true);
		}
	}
}
