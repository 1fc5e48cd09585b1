using UnityEngine;

/// <summary>
/// Keeps the active level's play statistics in its LevelPrefs and saves them: each start counts a
/// play (and a time challenge started, in that mode), and the time counted between
/// startCountingTime and stopCountingTimeAndSave is added to the level's and the game's play time.
/// Paused time does not count, since it is measured in game time.
/// </summary>
public class LevelStatsManager : MonoBehaviour
{
	private static LevelStatsManager instance;

	/// <summary>
	/// Found by the object name "LevelStatsManager", created if absent.
	/// </summary>
	public static LevelStatsManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = GameObject.Find("LevelStatsManager");
				if (go == null)
				{
					go = new GameObject("LevelStatsManager");
				}
				instance = go.GetComponent<LevelStatsManager>();
				if (instance == null)
				{
					instance = go.AddComponent<LevelStatsManager>();
				}
			}
			return instance;
		}
	}

	private bool counting;
	private float countingSince;

	public void startCountingTime()
	{
		counting = true;
		countingSince = Time.time;
	}

	public void startLevelStats()
	{
		LevelData data = Levels.Instance.getActiveLevelData();
		if (data.levelParams == null)
		{
			return;
		}
		data.levelPrefs.played = true;
		data.levelPrefs.timesPlayed++;
		data.levelPrefs.lastPlayedTime = System.DateTime.Now.Ticks;
		if (GameState.Instance.timeChallenge)
		{
			data.levelPrefs.timeChallengesStarted++;
		}
		PrefsKeys.saveLevelData(data);
	}

	/// <summary>
	/// Does nothing unless counting, so a second call saves no time twice.
	/// </summary>
	public void stopCountingTimeAndSave()
	{
		if (!counting)
		{
			return;
		}
		counting = false;
		float played = Time.time - countingSince;
		PrefsKeysMain.setTotalTimePlayed(PrefsKeysMain.getTotalTimePlayed(0f) + played);
		LevelData data = Levels.Instance.getActiveLevelData();
		if (data.levelParams == null)
		{
			return;
		}
		data.levelPrefs.totalTime += played;
		PrefsKeys.saveLevelData(data);
	}
}
