/*
 * Converts locally stored game progress to JSON for the cloud, covering levels, characters,
 * accessories, player counters and A/B test assignments, and writes cloud responses back into
 * local storage. Each export method reloads a singleton from prefs, builds one object per item,
 * wraps the array under a list key and returns the serialized text. saveEntityToPrefs routes a
 * response by its entity type. The import paths parse each field only when it is present, match
 * items to local lists by a type-plus-number key, and then persist through the singletons.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class CloudEntity : MonoBehaviour {

	/// <summary>
	/// List key names wrap the exported arrays and are looked up again in cloud responses, so
	/// export and import must keep using the same strings.
	/// </summary>
	private const string jsonLevelsListKey = "levelsList";
	private const string jsonCharactersListKey = "charactersList";
	private const string jsonStuffListKey = "stuffList";
	private const string jsonPlayerKeysKey = "playerKeys";
	private const string jsonMultipleABTestsKey = "multipleABTests";

    /// <summary>
    /// Field names inside the player-keys object, used both when writing it and when reading it
    /// back.
    /// </summary>
    private const string unlockAllLevels = "unlockAllLevels";
    private const string gold = "gold";
    private const string gems = "gems";
    private const string lastMilestoneAchieved = "lastMilestoneAchieved";
	
	/// <summary>
	/// Serializes the four PrefsKeysMain counters into one flat object such as
	/// {"unlockAllLevels":false,"gold":100,"gems":5,"lastMilestoneAchieved":-1}. What is returned
	/// is that object's JSON text, held in a string-valued JsonData through LitJson's implicit
	/// conversion.
	/// </summary>
	public static JsonData loadAllPlayerKeysFromPrefs() {
		JsonData jsonKeysData = new JsonData (); 
		jsonKeysData [unlockAllLevels] = PrefsKeysMain.getUnlockAllLevels ();
		jsonKeysData [gold] = PrefsKeysMain.getGold ();
		jsonKeysData [gems] = PrefsKeysMain.getGems ();
		jsonKeysData [lastMilestoneAchieved] = PrefsKeysMain.getTimeMilestone ();
		JsonData jsonFinalData = new JsonData ();
		jsonFinalData [jsonPlayerKeysKey] = jsonKeysData;
		return jsonKeysData.ToJson ();
	}

	/// <summary>
	/// Exports the A/B tests currently held in ABTestSettings.activeTests, not values read from
	/// prefs.
	/// </summary>
	public static JsonData loadAllMultipleABTestsFromPrefs() {
		List<ABTest> abtests = ABTestSettings.activeTests;
		return parseABTestsToJson (abtests);
	}

	/// <summary>
	/// Writes one object per test with dimension, id, isActive and variant, and wraps the array
	/// under the multipleABTests key before serializing.
	/// </summary>
	public static JsonData parseABTestsToJson(List<ABTest> activeTests) {
		JsonData jsonABTestsData = new JsonData (); 
		// Forcing the array type makes a null or empty list serialize as an empty array instead of
		// a value with no type.
		jsonABTestsData.SetJsonType (JsonType.Array);
		if (activeTests != null) {
			for (int i = 0; i < activeTests.Count; i++) {
				JsonData jsonTestData = new JsonData();
				ABTest abtest = activeTests[i];
				jsonTestData[CloudABTestKeys.dimension] =  abtest.dimension;
				jsonTestData[CloudABTestKeys.id] = abtest.id;
				jsonTestData[CloudABTestKeys.isActive] = abtest.isActive;
				jsonTestData[CloudABTestKeys.variant] = abtest.variant;
				jsonABTestsData.Add(jsonTestData);
			}
		}
		JsonData jsonFinalData = new JsonData ();
		jsonFinalData [jsonMultipleABTestsKey] = jsonABTestsData;
		return jsonFinalData.ToJson ();
	}
	
	/// <summary>
	/// Exports every accessory as one flat array under stuffList. Items from all four lists are
	/// mixed together and are told apart on import only by their type field.
	/// </summary>
	public static JsonData loadAllStuffFromPrefs()
	{
		JsonData jsonStuffData = new JsonData (); 
		jsonStuffData.SetJsonType (JsonType.Array);
		// Reloads the singleton from prefs first, so the export reflects stored values rather than
		// whatever is in memory.
		StuffSingleton.Instance.loadDataFromPrefs ();
		// Appends hats, then collars, then glasses, then shoes. Import matches by key, not by
		// position, so this order is not significant there.
		readStuffData (StuffSingleton.Instance.hats, jsonStuffData);
		readStuffData (StuffSingleton.Instance.collars, jsonStuffData);
		readStuffData (StuffSingleton.Instance.glasses, jsonStuffData);
		readStuffData (StuffSingleton.Instance.shoes, jsonStuffData);
		JsonData jsonFinalData = new JsonData ();
		jsonFinalData [jsonStuffListKey] = jsonStuffData;
		return jsonFinalData.ToJson ();
	}
	
	/// <summary>
	/// Appends one object per StuffData to finalStuff, which must already be an array.
	/// loadAllCharactersFromPrefs writes this same field set inline for characters.
	/// </summary>
	public static void readStuffData(List<StuffData> stuff, JsonData finalStuff)
	{
		for (int i = 0; i < stuff.Count; i++)
		{
			StuffParams par = stuff[i].prefsParams;
			JsonData jsonAuxData = new JsonData();
			jsonAuxData[CloudStuffKeys.id] = par.id;
			jsonAuxData[CloudStuffKeys.number] = par.number;
			jsonAuxData[CloudStuffKeys.purchased] = par.purchased;
			// The enum is written as its name, e.g. "Hat", which savelAllStuffToPrefs compares
			// against the enum names when reading it back.
			jsonAuxData[CloudStuffKeys.type.ToString()] = par.type.ToString();
			jsonAuxData[CloudStuffKeys.unlocked] = par.unlocked;
			jsonAuxData[CloudStuffKeys.used] = par.used;
			jsonAuxData[CloudStuffKeys.visible] = par.visible;
			finalStuff.Add(jsonAuxData);
		}
	}
	
	/// <summary>
	/// Exports characters in the same per-item shape as accessories, but under the charactersList
	/// key, after reloading MainCharacters from prefs.
	/// </summary>
	public static JsonData loadAllCharactersFromPrefs()
	{
		JsonData jsonCharactersData = new JsonData ();
		jsonCharactersData.SetJsonType (JsonType.Array);
		MainCharacters.Instance.loadDataFromPrefs ();
		for (int i = 0; i < MainCharacters.Instance.characters.Count; i++)
		{
			StuffParams par = MainCharacters.Instance.characters[i].prefsParams;
			JsonData jsonAuxData = new JsonData();
			jsonAuxData[CloudStuffKeys.id] = par.id;
			jsonAuxData[CloudStuffKeys.number] = par.number;
			jsonAuxData[CloudStuffKeys.purchased] = par.purchased;
			jsonAuxData[CloudStuffKeys.type.ToString()] = par.type.ToString();
			jsonAuxData[CloudStuffKeys.unlocked] = par.unlocked;
			jsonAuxData[CloudStuffKeys.used] = par.used;
			jsonAuxData[CloudStuffKeys.visible] = par.visible;
			jsonCharactersData.Add(jsonAuxData);
		}
		JsonData jsonFinalData = new JsonData ();
		jsonFinalData [jsonCharactersListKey] = jsonCharactersData;
		return jsonFinalData.ToJson ();
	}
	
	/// <summary>
	/// Dispatches a cloud response by its entity type string. "characters" and "stuff" share one
	/// path, which tells them apart by the list key in the payload, and any other type is ignored.
	/// </summary>
	public static void saveEntityToPrefs(JsonData entity)
	{
		string entityType = entity[CloudPrefsSender.BCresponseJsonEntityTypeKey].ToString();

        if(entityType == "levels") {
			saveAllLevelsToPrefs(entity);
		} else if (entityType == "characters" || entityType == "stuff") {
			savelAllStuffToPrefs(entity);
		} else if (entityType == jsonPlayerKeysKey) {
			savePlayerKeysToPrefs(entity);
		} else if (entityType == jsonMultipleABTestsKey) {
			saveMultipleABTestsToPrefs(entity);
		}
	}

	/// <summary>
	/// Rebuilds ABTest objects from the response. If either wrapper key is missing the list stays
	/// empty, and it is still handed to parseMultipleABTestsAfterLogin.
	/// </summary>
	public static void saveMultipleABTestsToPrefs(JsonData multipleABTests) {
		List<ABTest> abtests = new List<ABTest> ();
		if (BrainCloudJsonHelper.JsonDataContainsKey (multipleABTests, CloudPrefsSender.BCresponseJsonKey)) {
			JsonData entityJsonData = multipleABTests [CloudPrefsSender.BCresponseJsonKey];
			if (BrainCloudJsonHelper.JsonDataContainsKey (entityJsonData, jsonMultipleABTestsKey)) {
				JsonData multipleABTestsJsonData = entityJsonData [jsonMultipleABTestsKey];
				if (multipleABTestsJsonData != null) {
					for (int i = 0; i < multipleABTestsJsonData.Count; i++) {
						JsonData testDataJson = multipleABTestsJsonData [i];
						ABTest testData = new ABTest ();
						bool success = true;
						if (BrainCloudJsonHelper.JsonDataContainsKey (testDataJson, CloudABTestKeys.dimension)) {
							// On a failed parse TryParse sets dimension to 0, and the test is
							// still added.
							success = int.TryParse (testDataJson [CloudABTestKeys.dimension].ToString (), out testData.dimension);
						}
						if (BrainCloudJsonHelper.JsonDataContainsKey (testDataJson, CloudABTestKeys.isActive)) {
							success = bool.TryParse (testDataJson [CloudABTestKeys.isActive].ToString (), out testData.isActive);
						}
						if (BrainCloudJsonHelper.JsonDataContainsKey (testDataJson, CloudABTestKeys.id)) {
							// ToJson followed by removing quotes turns any JSON value into plain
							// text: the string "B" serializes to "\"B\"" and becomes B, while the
							// number 7 becomes 7.
							testData.id = testDataJson [CloudABTestKeys.id].ToJson ().Replace ("\"", string.Empty);
						}
						if (BrainCloudJsonHelper.JsonDataContainsKey (testDataJson, CloudABTestKeys.variant)) {
							testData.variant = testDataJson [CloudABTestKeys.variant].ToJson ().Replace ("\"", string.Empty);
						}
						abtests.Add (testData);
					}
				}
			}
		}
		ABTestSettings.parseMultipleABTestsAfterLogin (abtests);
	}

	/// <summary>
	/// Each of the four fields is optional. A value is written to PrefsKeysMain only when it is
	/// present and parses, so an absent or malformed field leaves the local value as it was.
	/// </summary>
	private static void savePlayerKeysToPrefs(JsonData playerKeys) {
		if (BrainCloudJsonHelper.JsonDataContainsKey (playerKeys, CloudPrefsSender.BCresponseJsonKey)) {
			bool success = true;
			JsonData playerKeysJson = playerKeys [CloudPrefsSender.BCresponseJsonKey];
			if (BrainCloudJsonHelper.JsonDataContainsKey (playerKeysJson, unlockAllLevels)) {
				bool unlockAll = false;
				// LitJson prints a boolean as "True" or "False", which bool.TryParse accepts.
				success = bool.TryParse (playerKeysJson [unlockAllLevels].ToString (), out unlockAll);
				if (success) {
					PrefsKeysMain.setUnlockAllLevels (unlockAll);
				}
			}
			if (BrainCloudJsonHelper.JsonDataContainsKey (playerKeysJson, gold)) {
				int currentGold = 100;
				success = int.TryParse (playerKeysJson [gold].ToString (), out currentGold);
				if (success) {
					PrefsKeysMain.setGold(currentGold);
				}
			}
			if (BrainCloudJsonHelper.JsonDataContainsKey (playerKeysJson, gems)) {
				int currentGems = 5;
				success = int.TryParse (playerKeysJson [gems].ToString (), out currentGems);
				if (success) {
					PrefsKeysMain.setGems(currentGems);
				}
			}
			if (BrainCloudJsonHelper.JsonDataContainsKey (playerKeysJson, lastMilestoneAchieved)) {
				int lastAchieved = -1;
				success = int.TryParse (playerKeysJson [lastMilestoneAchieved].ToString (), out lastAchieved);
				if (success) {
					PrefsKeysMain.setTimeMilestone(lastAchieved);
				}
			}
		}
	}

	/// <summary>
	/// Imports either characters or accessories from a response, builds a dictionary keyed by type
	/// name plus number, and hands it to saveStuffToSingletonAndPrefs.
	/// </summary>
	private static void savelAllStuffToPrefs(JsonData stuffPrefsList) {
		if (BrainCloudJsonHelper.JsonDataContainsKey (stuffPrefsList, CloudPrefsSender.BCresponseJsonKey)) {
			Dictionary<string, StuffParams> stuffParamsDict = new Dictionary<string, StuffParams>();
			// stuffType starts as Cat and ends as the type of the last item that has a type field.
			// That value alone decides which local lists get updated.
			PrefsKeys.StuffType stuffType = PrefsKeys.StuffType.Cat;
			JsonData entityJsonData = stuffPrefsList [CloudPrefsSender.BCresponseJsonKey];
            JsonData stuffPrefsListJson = new JsonData();
            // The characters list is checked first. A payload with neither list returns without
            // changing anything.
            if (BrainCloudJsonHelper.JsonDataContainsKey(entityJsonData, jsonCharactersListKey)) {
                stuffPrefsListJson = entityJsonData[jsonCharactersListKey];
            } else if (BrainCloudJsonHelper.JsonDataContainsKey(entityJsonData, jsonStuffListKey)) {
                stuffPrefsListJson = entityJsonData[jsonStuffListKey];
            } else {
                return;
            }
			for (int i = 0; i < stuffPrefsListJson.Count; i++) {
				JsonData prefsJson = stuffPrefsListJson[i];
				StuffParams prefs = new StuffParams();
				bool success = true;
				if (BrainCloudJsonHelper.JsonDataContainsKey (prefsJson, CloudStuffKeys.number)) {
					success = int.TryParse(prefsJson[CloudStuffKeys.number].ToString(), out prefs.number);
				}
				if (BrainCloudJsonHelper.JsonDataContainsKey (prefsJson, CloudStuffKeys.visible)) {
					success = bool.TryParse(prefsJson[CloudStuffKeys.visible].ToString(), out prefs.visible);
				}
				if (BrainCloudJsonHelper.JsonDataContainsKey (prefsJson, CloudStuffKeys.unlocked)) {
					success = bool.TryParse(prefsJson[CloudStuffKeys.unlocked].ToString(), out prefs.unlocked);
				}
				if (BrainCloudJsonHelper.JsonDataContainsKey (prefsJson, CloudStuffKeys.purchased)) {
					success = bool.TryParse(prefsJson[CloudStuffKeys.purchased].ToString(), out prefs.purchased);
				}
				if (BrainCloudJsonHelper.JsonDataContainsKey (prefsJson, CloudStuffKeys.used)) {
					success = bool.TryParse(prefsJson[CloudStuffKeys.used].ToString(), out prefs.used);
				}
				// A type string that matches none of the five names leaves prefs.type at the
				// StuffParams default, but stuffType is still overwritten with it.
				if (BrainCloudJsonHelper.JsonDataContainsKey (prefsJson, CloudStuffKeys.type)) {
					string typeString = prefsJson[CloudStuffKeys.type].ToString();
					if (typeString == PrefsKeys.StuffType.Character.ToString()) {
						prefs.type = PrefsKeys.StuffType.Character;
					} else if (typeString == PrefsKeys.StuffType.Collar.ToString()) {
						prefs.type = PrefsKeys.StuffType.Collar;
					} else if (typeString == PrefsKeys.StuffType.Glasses.ToString()) {
						prefs.type = PrefsKeys.StuffType.Glasses;
					} else if (typeString == PrefsKeys.StuffType.Hat.ToString()) {
						prefs.type = PrefsKeys.StuffType.Hat;
					} else if (typeString == PrefsKeys.StuffType.Shoes.ToString()) {
						prefs.type = PrefsKeys.StuffType.Shoes;
					}
					stuffType = prefs.type;
				}
				// For example, type Hat with number 3 gives the key "Hat3", the same form built
				// from local items when matching.
				string key = prefs.type.ToString()+prefs.number.ToString();
				// Dictionary.Add throws ArgumentException if two items in the response produce the
				// same key.
				stuffParamsDict.Add(key, prefs);
			}
			if (stuffParamsDict.Count > 0) {
				saveStuffToSingletonAndPrefs (stuffParamsDict, stuffType);
			}
		}
	}

	/// <summary>
	/// Copies imported params onto matching local items, then saves both singletons. The saves run
	/// even when cloudStuffType matches neither branch and nothing was copied.
	/// </summary>
	private static void saveStuffToSingletonAndPrefs (Dictionary<string, StuffParams> stuffParamsDict, PrefsKeys.StuffType cloudStuffType) {
		if (cloudStuffType == PrefsKeys.StuffType.Character) {
			for ( int i = 0; i < MainCharacters.Instance.characters.Count; i++) {
				StuffParams stuffFromLocal = MainCharacters.Instance.characters[i].prefsParams;
				string key = stuffFromLocal.type.ToString()+stuffFromLocal.number.ToString();
				if (stuffParamsDict.ContainsKey(key)) {
					MainCharacters.Instance.characters[i].prefsParams = stuffParamsDict[key];
				}
			}
		} else if (cloudStuffType == PrefsKeys.StuffType.Collar ||
				cloudStuffType == PrefsKeys.StuffType.Glasses ||
				cloudStuffType == PrefsKeys.StuffType.Hat ||
				cloudStuffType == PrefsKeys.StuffType.Shoes) {
			// All four accessory lists are scanned because one stuff payload mixes every accessory
			// type. Keys that have no local item are simply not applied.
			writeStuffPrefsToSingleton(StuffSingleton.Instance.collars, stuffParamsDict);
			writeStuffPrefsToSingleton(StuffSingleton.Instance.glasses, stuffParamsDict);
			writeStuffPrefsToSingleton(StuffSingleton.Instance.hats, stuffParamsDict);
			writeStuffPrefsToSingleton(StuffSingleton.Instance.shoes, stuffParamsDict);
		}
		StuffSingleton.Instance.saveAllStuff ();
		MainCharacters.Instance.saveCharacters ();
	}

	/// <summary>
	/// Replaces the whole prefsParams object of each local item whose type-plus-number key appears
	/// in the dictionary, and leaves the other items untouched.
	/// </summary>
	private static void writeStuffPrefsToSingleton(List<StuffData> stuffData, Dictionary<string, StuffParams> stuffParamsDict) {
		for ( int i = 0; i < stuffData.Count; i++) {
			StuffParams stuffFromLocal = stuffData[i].prefsParams;
			string key = stuffFromLocal.type.ToString()+stuffFromLocal.number.ToString();
			if (stuffParamsDict.ContainsKey(key)) {
				stuffData[i].prefsParams = stuffParamsDict[key];
			}
		}
	}

	/// <summary>
	/// Imports level progress. Every parsed level is keyed by LevelParams.makeString, matched
	/// against Levels.Instance.levels, and then the level data is saved to prefs.
	/// </summary>
	private static void saveAllLevelsToPrefs(JsonData levelPrefsList) {
		Dictionary<string, LevelPrefs> levelPrefsDict = new Dictionary<string, LevelPrefs>();
		if (BrainCloudJsonHelper.JsonDataContainsKey (levelPrefsList, CloudPrefsSender.BCresponseJsonKey)) {
			JsonData entityJsonData = levelPrefsList[CloudPrefsSender.BCresponseJsonKey];
			if (BrainCloudJsonHelper.JsonDataContainsKey (entityJsonData, jsonLevelsListKey)) {
				JsonData levelPrefsListJson = entityJsonData[jsonLevelsListKey];
				for (int i = 0; i < levelPrefsListJson.Count; i++)
				{
					JsonData prefsJson = levelPrefsListJson[i];
					LevelPrefs prefs = new LevelPrefs();
					bool success = true;
					if (BrainCloudJsonHelper.JsonDataContainsKey (prefsJson, CloudLevelKeys.initialized)) {
						// bool.Parse throws FormatException on text other than a boolean, which
						// ends the whole import. The numeric fields use TryParse instead and fall
						// back to 0.
						prefs.initialized = bool.Parse(prefsJson[CloudLevelKeys.initialized].ToString());
					}
					if (BrainCloudJsonHelper.JsonDataContainsKey (prefsJson, CloudLevelKeys.lastNewStarAchievedTCFinished)) {
						success = int.TryParse(prefsJson[CloudLevelKeys.lastNewStarAchievedTCFinished].ToString(), out prefs.lastNewStarAchievedTCFinished);
					}
					if (BrainCloudJsonHelper.JsonDataContainsKey (prefsJson, CloudLevelKeys.lastPlayedTime)) {
						success = long.TryParse(prefsJson[CloudLevelKeys.lastPlayedTime].ToString(), out prefs.lastPlayedTime);
					}
					if (BrainCloudJsonHelper.JsonDataContainsKey (prefsJson, CloudLevelKeys.played)) {
						prefs.played = bool.Parse(prefsJson[CloudLevelKeys.played].ToString());
					}
					if (BrainCloudJsonHelper.JsonDataContainsKey (prefsJson, CloudLevelKeys.purchased)) {
						prefs.purchased = bool.Parse(prefsJson[CloudLevelKeys.purchased].ToString());
					}
					if (BrainCloudJsonHelper.JsonDataContainsKey (prefsJson, CloudLevelKeys.record)) {
						success = int.TryParse(prefsJson[CloudLevelKeys.record].ToString(), out prefs.record);
					}
					if (BrainCloudJsonHelper.JsonDataContainsKey (prefsJson, CloudLevelKeys.stars)) {
						success = int.TryParse(prefsJson[CloudLevelKeys.stars].ToString(), out prefs.stars);
					}
					if (BrainCloudJsonHelper.JsonDataContainsKey (prefsJson, CloudLevelKeys.timeChallengesFinished)) {
						success = int.TryParse(prefsJson[CloudLevelKeys.timeChallengesFinished].ToString(), out prefs.timeChallengesFinished);
					}
					if (BrainCloudJsonHelper.JsonDataContainsKey (prefsJson, CloudLevelKeys.timeChallengesStarted)) {
						success = int.TryParse(prefsJson[CloudLevelKeys.timeChallengesStarted].ToString(), out prefs.timeChallengesStarted);
					}
					if (BrainCloudJsonHelper.JsonDataContainsKey (prefsJson, CloudLevelKeys.timesPlayed)) {
						success = int.TryParse(prefsJson[CloudLevelKeys.timesPlayed].ToString(), out prefs.timesPlayed);
					}
					if (BrainCloudJsonHelper.JsonDataContainsKey (prefsJson, CloudLevelKeys.totalTime)) {
						success = float.TryParse(prefsJson[CloudLevelKeys.totalTime].ToString(), out prefs.totalTime);
					}
					if (BrainCloudJsonHelper.JsonDataContainsKey (prefsJson, CloudLevelKeys.unlocked)) {
						prefs.unlocked = bool.Parse(prefsJson[CloudLevelKeys.unlocked].ToString());
					}

					// A level missing its number, part number or type falls back to 0, 0 and None
					// when its key is built.
					int levelNumber = 0;
					int levelPartNumber = 0;
					PrefsKeys.LevelType levelType = PrefsKeys.LevelType.None;
					if (BrainCloudJsonHelper.JsonDataContainsKey (prefsJson, CloudLevelKeys.levelNumber)) {
						success = int.TryParse(prefsJson[CloudLevelKeys.levelNumber].ToString(), out levelNumber);
					}
					if (BrainCloudJsonHelper.JsonDataContainsKey (prefsJson, CloudLevelKeys.levelPartNumber)) {
						success = int.TryParse(prefsJson[CloudLevelKeys.levelPartNumber].ToString(), out levelPartNumber);
					}
					if (BrainCloudJsonHelper.JsonDataContainsKey (prefsJson, CloudLevelKeys.levelType)) {
						string typeString = prefsJson[CloudLevelKeys.levelType].ToString();
						// An unrecognized type string leaves levelType as None.
						if (typeString == PrefsKeys.LevelType.House.ToString()) {
							levelType = PrefsKeys.LevelType.House;
						} else if (typeString == PrefsKeys.LevelType.Garden.ToString()) {
							levelType = PrefsKeys.LevelType.Garden;
						} else if (typeString == PrefsKeys.LevelType.Map.ToString()) {
							levelType = PrefsKeys.LevelType.Map;
						} else if (typeString == PrefsKeys.LevelType.None.ToString()) {
							levelType = PrefsKeys.LevelType.None;
						}
					}
					LevelParams lp = new LevelParams(levelType, levelNumber, levelPartNumber);
					// The indexer is used here, so a later entry with the same key replaces an
					// earlier one instead of throwing.
					levelPrefsDict[lp.makeString()] = prefs;
				}
				
				// Local levels that are absent from the response keep their current prefs, and
				// response entries with no matching local level are dropped.
				for (int i = 0; i < Levels.Instance.levels.Count; i++)
				{
					string levelKey = Levels.Instance.levels[i].levelParams.makeString();
					if (levelPrefsDict.ContainsKey(levelKey)) {
						Levels.Instance.levels[i].levelPrefs = levelPrefsDict[levelKey];
					}
				}
				
				Levels.Instance.saveLevelsDataToPrefs();
			}
		}
	}
	
	/// <summary>
	/// Reloads level data from prefs and exports each level's progress together with its type,
	/// number and part number, which import needs in order to rebuild the matching key.
	/// </summary>
	public static JsonData loadAllLevelsFromPrefs()
	{
		JsonData jsonLevelsData = new JsonData ();
		jsonLevelsData.SetJsonType (JsonType.Array);
		Levels.Instance.loadDataFromPrefs ();
		
		for (int i = 0; i < Levels.Instance.levels.Count; i++)
		{
			LevelPrefs pr = Levels.Instance.levels[i].levelPrefs;
			LevelParams lp = Levels.Instance.levels[i].levelParams;

			JsonData jsonAuxData = new JsonData();
			jsonAuxData[CloudLevelKeys.initialized] = pr.initialized;
			jsonAuxData[CloudLevelKeys.lastNewStarAchievedTCFinished] = pr.lastNewStarAchievedTCFinished;
			jsonAuxData[CloudLevelKeys.lastPlayedTime] = pr.lastPlayedTime;
			jsonAuxData[CloudLevelKeys.played] = pr.played;
			jsonAuxData[CloudLevelKeys.purchased] = pr.purchased;
			jsonAuxData[CloudLevelKeys.record] = pr.record;
			jsonAuxData[CloudLevelKeys.stars] = pr.stars;
			jsonAuxData[CloudLevelKeys.timeChallengesFinished] = pr.timeChallengesFinished;
			jsonAuxData[CloudLevelKeys.timeChallengesStarted] = pr.timeChallengesStarted;
			jsonAuxData[CloudLevelKeys.timesPlayed] = pr.timesPlayed;
			// LitJson stores numbers as int, long or double, so the float total time is widened
			// before it is assigned.
			jsonAuxData[CloudLevelKeys.totalTime] = (double)pr.totalTime;
			jsonAuxData[CloudLevelKeys.unlocked] = pr.unlocked;
			jsonAuxData[CloudLevelKeys.levelType] = lp.type.ToString();
			jsonAuxData[CloudLevelKeys.levelNumber] = lp.number;
			jsonAuxData[CloudLevelKeys.levelPartNumber] = lp.partNumber;

			jsonLevelsData.Add(jsonAuxData);
		}
		JsonData jsonFinalData = new JsonData ();
		jsonFinalData [jsonLevelsListKey] = jsonLevelsData;
		return jsonFinalData.ToJson ();
	}
}
