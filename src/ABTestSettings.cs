/*
 * Keeps the player's active A/B tests in a static list, reconciles that list with each server
 * response, and persists it through PrefsKeysBackend as per-id values plus a comma-joined id list.
 * applyMultipleABTests is the main path: it drops tests the server no longer lists as active, adds
 * server tests that are active and open to new players, saves, then reports every held test to
 * analytics and the cloud. readAbtestsFromPrefs rebuilds the list from storage.
 * parseMultipleABTestsAfterLogin replaces the list with a login response and then re-runs the last
 * server response.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>This class contains all the abtest settings, from constants to read write method and save system.
/// Main part for everything that have to do with abtest is in abtest manager,
/// this is more a helper class
/// </summary>
public static class ABTestSettings {

	public const string DISABLED_TEST_ID = "EMPTY_TEST";

	public const string INACTIVE_VARIANT = "inactive";
	
	/// <summary>
	/// These four fields hold the single-test state that parseABTestAfterLogin compares a server
	/// reply against.
	/// </summary>
	private static string id;
	
	private static string variant;
	
	private static int activeDimension = -1;
	
	private static bool isActive = false;

	public static List<ABTest> activeTests = new List<ABTest>();
	/// <summary>
	/// Copy of the latest list passed to applyMultipleABTests, kept so a later login can run it
	/// again.
	/// </summary>
	public static List<ABTest> lastServerResponse = new List<ABTest>();

	public static void applyTest(ABTest newTest) {
		activeTests.Add(newTest);
	}

	public static void applyMultipleABTests(List<ABTest> newTests) {
		// The copy is made before the loops because removeTestWithIDFromList changes newTests in
		// place. When the caller is parseMultipleABTestsAfterLogin, newTests is the old
		// lastServerResponse, so the fresh copy stays whole.
		lastServerResponse = new List<ABTest>();
		for (int i = 0; i < newTests.Count; i++) {
			lastServerResponse.Add(newTests[i]);
		}
		// Desactivate tests not active anymore
		for (int i = activeTests.Count-1; i >= 0; i--) {
			// Walks backward so RemoveAt does not shift entries that have not been visited yet.
			if (!activeTests[i].isActive) {
				desactivateTestInPrefs(activeTests[i]);
				activeTests.RemoveAt(i);
			}
			else {	
				ABTest tmpTest;
				// A kept test is taken out of newTests so the adding loop below does not add it a
				// second time.
				if (listContainsActiveABTestWithID(newTests, activeTests[i].id, out tmpTest)) {
					newTests = removeTestWithIDFromList(newTests, activeTests[i].id);
				}
				else {
					desactivateTestInPrefs(tmpTest);
					activeTests.RemoveAt(i);
				}
			}
		}
		// Add new test that are active and activeForNew 
		for (int i = newTests.Count - 1; i >= 0; i--) {
			// Only tests open to new players join; an active test that is not activeForNew stays
			// only if it was already held.
			if (newTests[i].isActive && newTests[i].isActiveForNew) {
				applyTest(newTests[i]);
			} 
		}
		// Save in prefs and report analytics and custom stuff
		saveTestsInPrefs();
		// Every remaining test is reported to Unity Analytics and written as a GameAnalytics
		// custom dimension in its own dimension slot.
		for (int i = 0; i < activeTests.Count; i++) {
			UnityAnalyticsController.Instance.reportAbTestAppAuthenticated(activeTests[i].id, activeTests[i].variant);
			GameAnalyticsController.setCustomDimension(activeTests[i].dimension, activeTests[i].variant);
		}

		CustomABTestController.ApplyActiveCustomTests();

		// Send remaining ABTests to brain
		if (BrainCloudConnect.Instance.IsEmailAuthenticated()) {
			// Cloud sync runs only for email-authenticated players.
			CloudPrefsManager.Instance.updateMultipleABTests(activeTests);
		}
	}

	/// <summary>
	/// Removes the first active entry with this id from abList in place and returns that same list.
	/// </summary>
	private static List<ABTest> removeTestWithIDFromList(List<ABTest> abList, string id) {
		ABTest test = new ABTest();
		if (listContainsActiveABTestWithID(abList, id, out test)) {
			abList.Remove(test);
		}
		return abList;
	}

	/// <summary>
	/// True whenever the list holds any entry; the entries' isActive flags are not checked here.
	/// </summary>
	public static bool getIfAnyTestIsActive() {
		if (activeTests == null || activeTests.Count < 1) {
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Returns true at the first entry whose id matches and is active, and, when
	/// activeForNewRequired is set, is also activeForNew. newTest receives the last matching entry
	/// seen, even one that did not qualify, or a default disabled ABTest if no id matches. For
	/// example, a single inactive entry "A" yields false with newTest set to that entry.
	/// </summary>
	public static bool listContainsActiveABTestWithID(List<ABTest> abList, string id, out ABTest newTest, bool activeForNewRequired = false) {
		newTest = new ABTest();
		int size = abList.Count;
		for (int i = 0; i < abList.Count; i++) {
			if (abList[i].id == id) {
				newTest = abList[i];
				if (abList[i].isActive) {
					if (abList[i].isActiveForNew || activeForNewRequired == false) {	
						return true;
					}
				}
			}
		}
		return false;
	}

	public static void readAbtestsFromPrefs() {
		string abTestsIdsList = PrefsKeysBackend.getAbtestIDS();
		string[] parsed_id = abTestsIdsList.Split(',');

		// The list is replaced before parsing, so after this call the stored ids are its only
		// source.
		activeTests = new List<ABTest>();
		if (parsed_id.Length < 1) { return; }
		
		ABTest currentTest = new ABTest();
		for (int i = 0; i < parsed_id.Length; i++) {
			currentTest = readTestFromPrefs(parsed_id[i]);
			// Skips entries that readTestFromPrefs left with the placeholder id, meaning they are
			// disabled or have no dimension.
			if (currentTest.id != DISABLED_TEST_ID && !activeTests.Contains(currentTest)) {
				activeTests.Add(currentTest);
			}
		}
	}

	private static ABTest readTestFromPrefs(string id) {
		ABTest tmpTest = new ABTest();
		tmpTest.dimension = PrefsKeysBackend.getAbtestDimension(id);
		tmpTest.isActive = PrefsKeysBackend.getAbtestEnabled(id);
		tmpTest.variant = PrefsKeysBackend.getAbtestVariantName(id);
		// The id is set only when the stored dimension is 0 or more and the test is enabled. A
		// dimension of -1 leaves DISABLED_TEST_ID, so the caller drops that entry.
		if (tmpTest.dimension > -1 && tmpTest.isActive) { 
			tmpTest.id = id; 
		}
		return tmpTest;
	}

	/// <summary>
	/// Marks the test disabled under its id in prefs.
	/// </summary>
	private static void desactivateTestInPrefs(ABTest test) {
		PrefsKeysBackend.setAbtestEnabled(false, test.id);
		
		string abTestsIdsList = PrefsKeysBackend.getAbtestIDS();
		if (abTestsIdsList.Contains("," + test.id)) {
			abTestsIdsList = abTestsIdsList.Replace("," + test.id, string.Empty);
		} else if (abTestsIdsList.Contains(test.id)) {
			abTestsIdsList = abTestsIdsList.Replace(test.id, string.Empty);
		}
	}
	
	/// <summary>
	/// Writes the enabled flag, dimension and variant under the test's id.
	/// </summary>
	private static void saveTestInPrefs(ABTest test) {

		PrefsKeysBackend.setAbtestEnabled(test.isActive, test.id);
		PrefsKeysBackend.setAbtestDimension(test.dimension, test.id);
		PrefsKeysBackend.setAbtestVariantName(test.variant, test.id);
		
		string abTestsIdsList = PrefsKeysBackend.getAbtestIDS();
		if (abTestsIdsList.Contains("," + test.id)) {
			abTestsIdsList = abTestsIdsList.Replace("," + test.id, string.Empty);
		} else if (abTestsIdsList.Contains(test.id)) {
			abTestsIdsList = abTestsIdsList.Replace(test.id, string.Empty);
		}
	}

	/// <summary>
	/// Saves each non-placeholder test and joins their ids with commas, then stores the joined
	/// string as the id list that readAbtestsFromPrefs splits.
	/// </summary>
	private static void saveTestsInPrefs() {
		string idsString = string.Empty;
		for (int i = 0; i < activeTests.Count; i++) {
			if (activeTests[i].id == DISABLED_TEST_ID) { 
				continue; 
			} else {
				if (i > 0) { 
					idsString += ","; 
				}
				idsString += activeTests[i].id;
				saveTestInPrefs(activeTests[i]);
			}
		}
		PrefsKeysBackend.setAbtestIDS(idsString);
	}
	
	public static void readActiveAbtestList() {
		readAbtestsFromPrefs();
	}
	
	/// <summary>
	/// Weighted random pick. It draws a value between 0 and the total weight, then subtracts each
	/// weight in turn until the value falls inside one. With weights 1 and 3, a draw of 2.5 skips
	/// the first (2.5 is not below 1), becomes 1.5 and returns the second name. An empty list
	/// returns an empty string.
	/// </summary>
	public static string pickVariant(List<ABVariant> variants) {
		float total = 0f;
		if (variants.Count < 1) {
			return string.Empty;
		}
		int size = variants.Count;
		for (int i = 0; i < size; i++) {
			total += variants[i].weight;
		}
		float val = UnityEngine.Random.Range(0f, total);
		for (int i = 0; i < size; i++) {
			if (val < variants[i].weight) {
				return variants[i].name;
			}
			val -= variants[i].weight;
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Acts only when the server reports the test active and its id and dimension match the stored
	/// single-test state. In that case a changed variant is stored and saveTestsInPrefs runs.
	/// </summary>
	public static void parseABTestAfterLogin(bool server_active, string server_id, string server_variant, int server_dimension) {
		if (server_active) {
			if (!isActive) {
				return;
			}
			if (id != server_id) {
				return;
			}
			if (server_dimension != activeDimension) {
				return;
			}
			if (server_variant != variant) {
				variant = server_variant;
				saveTestsInPrefs();
			}
		}
	}

	/// <summary>
	/// Null input changes nothing. Otherwise every held test is marked disabled in prefs and
	/// dropped, and the server's active tests replace them and are saved. applyMultipleABTests then
	/// reconciles them against lastServerResponse and reports them.
	/// </summary>
	public static void parseMultipleABTestsAfterLogin(List<ABTest> serverTests){ 
		if (serverTests == null) {
			return;
		}

		Debug.Log("parse multi ab cnt 1 :"+activeTests.Count);
        for (int i = activeTests.Count - 1; i >= 0; i--) {
            desactivateTestInPrefs(activeTests[i]);
            activeTests.RemoveAt(i);
        }
		Debug.Log("parse multi ab cnt 2 :"+activeTests.Count);

        for (int i = 0; i < serverTests.Count; i++) {
            if (serverTests[i].isActive) {
                activeTests.Add(serverTests[i]);
            } 
        }
		saveTestsInPrefs();
		Debug.Log("parse multi ab cnt 3 :"+activeTests.Count);
		Debug.Log("parse multi ab cnt 4 :"+lastServerResponse.Count);
		applyMultipleABTests(lastServerResponse);
	}

}
