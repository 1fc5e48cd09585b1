/*
 * Wraps a Google Play connection for leaderboards. init starts the connection, and a successful
 * result sets isInited and requests the leaderboard load. Until that result arrives, submitScore
 * drops scores without queuing them.
 */
using System;
using UnityEngine;


public class GPGameServices : MonoBehaviour {

	private static GPGameServices instance;
	public bool isInited;

	/// <summary>
	/// Lazily creates a GameObject that carries the component and survives scene loads; it does not
	/// search the scene for an existing instance.
	/// </summary>
	public static GPGameServices Instance
	{
		get {
			if( instance == null ) {
				GameObject obj = new GameObject("GPGameServices");
				instance = obj.AddComponent<GPGameServices>();
				DontDestroyOnLoad(obj);
				instance.isInited = false;
			}

			return instance;
		}
	}

	public void init() {
		SA_Singleton<GooglePlayConnection>.instance.connect();
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
	}
	
	/// <summary>
	/// level is passed as the leaderboard id.
	/// </summary>
	public void submitScore(String level, int score) {
		if( isInited ) {
			SA_Singleton<GooglePlayManager>.instance.SubmitScoreById(level, score);
		}
	}
	
	void ActionConnectionResultReceived (GooglePlayConnectionResult result) {
		if (result.IsSuccess) {
			isInited = true;
			Debug.Log( "Connected gpservice !" );
			loadLeaderboards();
		} else {
			Debug.Log("gpservice Connection failed with code: " + result.code.ToString());
		}
	}
		
	private void loadLeaderboards() {
		GooglePlayManager.ActionLeaderboardsLoaded += OnLeaderBoardsLoaded;
		SA_Singleton<GooglePlayManager>.instance.loadLeaderBoards();
	}
	
	public void displayLeaderboards() {
		SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardsUI();
	}
	
	void OnLeaderBoardsLoaded (GooglePlayResult result) {
		// Unsubscribes first, so the handler runs once for each loadLeaderboards call.
		GooglePlayManager.ActionLeaderboardsLoaded -= OnLeaderBoardsLoaded;
		if(result.isSuccess) {
		} else {
			AndroidMessage.Create("gpservice Leader-Boards Loaded error ", result.message);
		}
	}
}
