using UnityEngine;

/// <summary>
/// Keeps the player's lifetime statistics in prefs: points per game mode, gold and gems collected,
/// bought and spent, the app's active time, app activations and levels loaded. Created on first
/// use and kept across scenes. The app's time counts from StartStatsCounter; with analytics enabled
/// the play-time milestones passed are marked.
/// </summary>
public class GeneralStatsCounter : MonoBehaviour
{
	private static GeneralStatsCounter instance;

	public static GeneralStatsCounter Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<GeneralStatsCounter>();
				if (instance == null)
				{
					GameObject go = new GameObject("GeneralStatsCounter");
					instance = go.AddComponent<GeneralStatsCounter>();
				}
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}

	private bool counting;
	private bool analyticsEnabled;
	// App time not yet written to prefs; it is written once a second.
	private float unsavedTime;

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	/// <summary>
	/// Starts counting the app's time, once the prefs are initialised.
	/// </summary>
	public void StartStatsCounter()
	{
		counting = true;
		unsavedTime = 0f;
	}

	/// <summary>
	/// The analytics switch, set once the reporting settings are read: while off, statistics are
	/// still kept but milestones are not marked.
	/// </summary>
	public void enableAnalytics(bool enable)
	{
		analyticsEnabled = enable;
		if (enable)
		{
			checkTimeMilestone();
		}
	}

	/// <summary>
	/// Counted on real time, so paused screens (time scale near 0) still count.
	/// </summary>
	void Update()
	{
		if (!counting)
		{
			return;
		}
		unsavedTime += Time.unscaledDeltaTime;
		if (unsavedTime >= 1f)
		{
			saveTimePlayed();
		}
	}

	void saveTimePlayed()
	{
		PrefsKeysMain.setTotalTimeAppActive(PrefsKeysMain.getTotalTimeAppActive(0f) + unsavedTime);
		unsavedTime = 0f;
		checkTimeMilestone();
	}

	/// <summary>
	/// Marks the next play-time milestone (TimeMilestones) once it is passed and reports it; the last
	/// one reached is saved, and the cloud save carries it.
	/// </summary>
	void checkTimeMilestone()
	{
		if (!analyticsEnabled)
		{
			return;
		}
		int lastMilestone = PrefsKeysMain.getTimeMilestone();
		int timePlayed = (int)PrefsKeysMain.getTotalTimePlayed(0f);
		if (TimeMilestones.getNextMilestonePassed(lastMilestone, timePlayed))
		{
			int milestone = (lastMilestone < 0 ? -1 : lastMilestone) + 1;
			PrefsKeysMain.setTimeMilestone(milestone);
			AnalyticsController.reportTimeMilestone(milestone);
		}
	}

	/// <summary>
	/// Leaving the app saves the time counted; coming back counts an activation.
	/// </summary>
	void OnApplicationPause(bool paused)
	{
		if (!counting)
		{
			return;
		}
		if (paused)
		{
			saveTimePlayed();
		}
		else
		{
			PrefsKeysMain.setTotalAppActiveCnt(PrefsKeysMain.getTotalAppActiveCnt() + 1);
		}
	}

	/// <summary>
	/// Reports each scene launched and counts each load of a level's scene.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		string scene = Application.loadedLevelName;
		AnalyticsController.reportSceneLaunched(scene);
		if (Levels.Instance.levels == null)
		{
			return;
		}
		for (int i = 0; i < Levels.Instance.levels.Count; i++)
		{
			if (Levels.Instance.levels[i].sceneName == scene)
			{
				PrefsKeysMain.setLevelsLoaded(PrefsKeysMain.getLevelsLoaded() + 1);
				return;
			}
		}
	}

	public void addTotalPointsFreePlay(int points)
	{
		PrefsKeys.addTotalPointsFreePlay(points);
	}

	public void addTotalPointsTimeChallenge(int points)
	{
		PrefsKeys.addTotalPointsTimeChallenge(points);
	}

	public void addTotalPointsMultiplayer(int points)
	{
		PrefsKeysMultiplayer.addTotalPointsMultiplayer(points);
	}

	public void addTotalGoldCollected(int gold, PrefsKeysMain.ResourcesSource source)
	{
		PrefsKeysMain.addTotalGoldCollected(gold, source);
	}

	public void addTotalGemsCollected(int gems, PrefsKeysMain.ResourcesSource source)
	{
		PrefsKeysMain.addTotalGemsCollected(gems, source);
	}

	/// <summary>
	/// Gold paid for with real money.
	/// </summary>
	public void addTotalGoldBought(int gold)
	{
		PrefsKeysMain.addTotalGoldBought(gold);
	}

	public void addTotalGemsBought(int gems)
	{
		PrefsKeysMain.addTotalGemsBought(gems);
	}

	/// <summary>
	/// Gems spent in the game; only the total is kept, whatever was bought.
	/// </summary>
	public void addTotalGemsSpent(int gems, PrefsKeysMain.PurchaseCategory category)
	{
		PrefsKeysMain.addTotalGemsSpent(gems);
	}
}
