/*
 * Runs the second boot step, all synchronously in Start, and then loads the backend connector
 * scene. It initializes prefs and settings, loads level and character data, picks the language and
 * configures analytics by the last saved version. It also reloads backend-provided settings from
 * prefs. Level data is loaded before both the analytics back-fill and the final per-level reads,
 * which walk Levels.Instance.levels.
 */
using UnityEngine;

public class SecondSplashScreen : MonoBehaviour
{
	
	#region VARIABLES

 	public MainPrefsInitializer initializer ;

	#endregion
	
	#region UNITY_METHODS
	
	private void Start() {
		StaticHelpers.Log("start1");
		
		initializer.initializeAll();
		SettingsController.applySettingsFromPrefs();
		
		Levels.Instance.loadDataFromPrefs();
		MainCharacters.Instance.loadDataFromPrefs();
		// An update from before 1500 to after 1600 moves the old characters' unlocks to their new numbers.
		CharacterPrefsFix.unfuckCharactersPrefs();

		GeneralStatsCounter.Instance.StartStatsCounter();
		
		StaticHelpers.Log("start2");
		// The system language becomes the localization language only when its enum name matches an
		// entry in knownLanguages. Otherwise the current language is kept.
		for(int i = 0; i < Localization.knownLanguages.Length; i++)
			if(Localization.knownLanguages[i] == Application.systemLanguage.ToString())
				Localization.language = Application.systemLanguage.ToString();		
		
		StaticHelpers.Log("start3");

		// This flag is never changed, so enableReporting always receives false in that argument
		// position.
		bool _firstTimeRunningGame = false;
		// A stored last version of 0 is treated as a fresh install, and every analytics category
		// is switched on.
		if(PrefsKeysMain.getLastVersion(0) == 0)
		{
			AnalyticsController.enableGameflowReporting(true);
			AnalyticsController.enableSceneReporting(true);
			AnalyticsController.enableBehaviourReporting(true);
			AnalyticsController.enableSocialReporting(true);
			AnalyticsController.enableStarsReporting(true);
			AnalyticsController.enableStarsReportingV2(true);
			AnalyticsController.enableTimeMilestoneReporting(true);
			AnalyticsController.enableFirstInapsReporting(true);
			AnalyticsController.enableReporting(true, true,false,true,_firstTimeRunningGame,true, true);
		}
		else if(PrefsKeysMain.getLastVersion(0) < 1120 )
		{
			int _levelsCount = Levels.Instance.levels.Count;
            AnalyticsController.enableReporting(false, true, false, false, false, false, false);

			if (_levelsCount > 0)
			{
				for (int i = 0; i < _levelsCount; i++)
				{
					LevelParams _generalParams = Levels.Instance.levels[i].levelParams;
					string _levelName = _generalParams.makeString();
					LevelPrefs _levelPrefs = Levels.Instance.levels[i].levelPrefs;
					
					// Finished challenges are reported only when challenges were started, and both
					// only for played levels. For example, timesPlayed 3, started 2 and finished 0
					// reports 3 launches and 2 started challenges.
					if (_levelPrefs.timesPlayed > 0)
					{
						AnalyticsController.reportLevelLaunched(_levelName,_levelPrefs.timesPlayed);
						
						if (_levelPrefs.timeChallengesStarted > 0)
						{
							AnalyticsController.reportTimeChallenge(_levelName, false, _levelPrefs.timeChallengesStarted);
							
							if (_levelPrefs.timeChallengesFinished > 0)
							{
								AnalyticsController.reportTimeChallenge(_levelName, true, _levelPrefs.timeChallengesFinished);
							}
						}
					}
				}
			}
		}
		// Versions 1120 and above skip both branches, but stats analytics is enabled for every
		// version.
		GeneralStatsCounter.Instance.enableAnalytics(true);

		StaticHelpers.Log("start3.8");

		StaticHelpers.Log("start3.9");
		
		
		BraincloudPrefsManager.readAnalyticsSettingsFromPrefs();
		BraincloudPrefsManager.readAdSettingsFromPrefs();
		BraincloudPrefsManager.readGlobalSettingsFromPrefs();
		BraincloudPrefsManager.readRaterSettingsFromPrefs();
		BraincloudPrefsManager.readMultiplayerSettingsFromPrefs();
        BraincloudPrefsManager.readAllCharactersData();

        // The A/B test settings are read from prefs before ApplyActiveCustomTests runs.
        BraincloudPrefsManager.readABTestSettingsFromPrefs();
		
		CustomABTestController.ApplyActiveCustomTests();

        BraincloudPrefsManager.readInappValuesFromPrefs();
        BraincloudPrefsManager.readInappVerificationFromPrefs();
	
        StaticHelpers.Log("start3.13.5");
		// This skips the loop when the instance or the list is missing or empty. Each level's
		// params identify its saved data.
		if (Levels.Instance != null && Levels.Instance.levels != null && Levels.Instance.levels.Count > 0)
			for (int i = 0, iMax = Levels.Instance.levels.Count; i < iMax; i++)
				BraincloudPrefsManager.readLevelDataFromPrefs(Levels.Instance.levels[i].levelParams);
	
	
		StaticHelpers.Log("start3.14");
		loadNextScene();
	}
	
	#endregion

	#region PRIVATE_METHODS

	void loadNextScene()
	{
		Application.LoadLevel(SceneManager.backendConnector);
	}

	#endregion
}
