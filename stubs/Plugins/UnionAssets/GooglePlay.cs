// Stand-in for UnionAssets Google Play games: sign-in succeeds as a local player; unlocked achievements, steps and best scores are kept here.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayConnectionResult
{
	public readonly int code;

	public GooglePlayConnectionResult(int code)
	{
		this.code = code;
	}

	public bool IsSuccess
	{
		get { return code == 0; }
	}
}

public class GooglePlayResult
{
	public readonly int response;
	public readonly string message;

	public GooglePlayResult(int response, string message)
	{
		this.response = response;
		this.message = message;
	}

	public bool isSuccess
	{
		get { return response == 0; }
	}
}

public class GPAchievement
{
	public readonly string id;
	public int currentSteps;
	public bool unlocked;

	public GPAchievement(string id)
	{
		this.id = id;
	}
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	internal static bool connected;

	public void connect()
	{
		// Sign-in here always succeeds, on a later Update, with no account or network; the real
		// connection can fail.
		Later(() =>
		{
			connected = true;
			Debug.Log("GooglePlayConnection: signed in as the local player");
			if (ActionConnectionResultReceived != null)
			{
				ActionConnectionResultReceived(new GooglePlayConnectionResult(0));
			}
		});
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public static event Action<GooglePlayResult> ActionAchievementsLoaded;
	public static event Action<GooglePlayResult> ActionLeaderboardsLoaded;

	public readonly Dictionary<string, GPAchievement> achievements = new Dictionary<string, GPAchievement>();
	// The best score submitted to each leaderboard.
	public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

	public GPAchievement GetAchievement(string achievementId)
	{
		GPAchievement achievement;
		if (!achievements.TryGetValue(achievementId, out achievement))
		{
			achievement = new GPAchievement(achievementId);
			achievements[achievementId] = achievement;
		}
		return achievement;
	}

	public void UnlockAchievementById(string achievementId)
	{
		// Unlocks and steps stay in this object and reach no Google Play server.
		GetAchievement(achievementId).unlocked = true;
		Debug.Log("GooglePlayManager: achievement unlocked " + achievementId);
	}

	public void IncrementAchievementById(string achievementId, int numsteps)
	{
		GPAchievement achievement = GetAchievement(achievementId);
		achievement.currentSteps += numsteps;
		Debug.Log("GooglePlayManager: achievement " + achievementId + " at " + achievement.currentSteps + " steps");
	}

	public void ShowAchievementsUI()
	{
		Debug.Log("GooglePlayManager: achievements UI (" + achievements.Count + " kept)");
	}

	public void SubmitScoreById(string leaderboardId, long score)
	{
		long best;
		if (!scores.TryGetValue(leaderboardId, out best) || score > best)
		{
			scores[leaderboardId] = score;
		}
		Debug.Log("GooglePlayManager: score " + score + " submitted to " + leaderboardId);
	}

	public void loadLeaderBoards()
	{
		// The result event fires within this call and nothing is loaded, where the real load
		// answers later.
		GooglePlayResult result = GooglePlayConnection.connected ? new GooglePlayResult(0, "Leaderboards loaded") : new GooglePlayResult(4, "Not signed in");
		if (ActionLeaderboardsLoaded != null)
		{
			ActionLeaderboardsLoaded(result);
		}
	}

	public void ShowLeaderBoardsUI()
	{
		Debug.Log("GooglePlayManager: leaderboards UI (" + scores.Count + " kept)");
	}
}
