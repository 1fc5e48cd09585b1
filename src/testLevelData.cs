/*
 * Sets up a level for testing from Inspector values in Awake. With useTestData, it loads level
 * data from prefs, writes the chosen character and accessory indices when no LoadingController
 * exists, and starts the ads. It then either loads thisLevelParams through Levels, or just marks
 * that level as active and hides a LoadingPanel object if one is found.
 */
using UnityEngine;

public class testLevelData : MonoBehaviour {

	public bool useTestData;
	public int selectedHat = -1;
	public int selectedCollar = -1;
	public int selectedGlasses = -1;
	public int selectedCat = 0;
	public bool useTestLevelLoading;
	public LevelParams thisLevelParams;
	public bool timeChallenge;

	void Awake () {
		if (useTestData) {
			Levels.Instance.loadDataFromPrefs();
			if (LoadingController.Instance==null) {
				PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Character, selectedCat);
				PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Hat, selectedHat);
				PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Collar, selectedCollar);
				PrefsKeys.setSelectedStuff(PrefsKeys.StuffType.Glasses, selectedGlasses);
			}
			AdvancedAds.Instance.Init();
		}

		if (useTestLevelLoading) {
			// When a LoadingController instance exists, this branch loads nothing.
			if (LoadingController.Instance==null) {
				Levels.Instance.loadLevel(thisLevelParams, true, timeChallenge);
				PrefsKeys.setTimeChallengeActive(timeChallenge);
			}
		} else {
			Levels.Instance.activeLevelIndex = Levels.Instance.getLevelIndex(thisLevelParams);
			Levels.Instance.isLevelActive = true;

			GameObject loadingPanel = GameObject.Find("LoadingPanel");
			if (loadingPanel!=null) {
				loadingPanel.SetActive(false);
			}
		}
	}
}
