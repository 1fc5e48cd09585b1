using UnityEngine;

/// <summary>
/// Key names for statistics in the cloud
/// </summary>
public class CloudStatisticsKeys : MonoBehaviour 
{
	/// <summary>
	/// Key : amount of multiplayer games started total
	/// </summary>
	public const string multiplayerGamesStarted = "multiplayerGamesStarted";
	
	/// <summary>
	/// Key : amount of multiplayer rounds started total
	/// </summary>
	public const string multiplayerRoundsStarted = "multiplayerRoundsStarted";
	
	/// <summary>
	/// Key : amount of multiplayer rounds completed (all players presented, or all but one gave up) total
	/// </summary>
	public const string multiplayerRoundsCompleted = "multiplayerRoundsCompleted";

	/// <summary>
	/// The multiplayer rounds won.
	/// </summary>
	public const string multiplayerRoundsWon = "multiplayerRoundsWon";
	
	/// <summary>
	/// The multiplayer total time played.
	/// </summary>
	public const string multiplayerTotalTimePlayed = "multiplayerTotalTimePlayed";
	
	/// <summary>
	/// The total points collected in multiplayer mode.
	/// </summary>
	public const string totalPointsMultiplayer = "totalPointsMultiplayer";
	
	/// <summary>
	/// The total gold collected.
	/// </summary>
	public const string totalGoldCollectedDetailed = "totalGoldCollected";

	/// <summary>
	/// The total gold spent.
	/// </summary>
	public const string totalGoldSpentDetailed = "totalGoldSpent";

	/// <summary>
	/// The total gems collected.
	/// </summary>
	public const string totalGemsCollectedDetailed = "totalGemsCollected";

	/// <summary>
	/// The total gems spent.
	/// </summary>
	public const string totalGemsSpentDetailed = "totalGemsSpent";

	/// <summary>
	/// The launch count.
	/// </summary>
	public static string launchCnt = "launch_cnt";
	
	/// <summary>
	/// The total time played.
	/// </summary>
	public static string totalTimePlayed = "totalTimePlayed";

	/// <summary>
	/// The total time application was active.
	/// </summary>
	public static string totalTimeApplicationActive = "totalTimeAppActive";

	/// <summary>
	/// The total levels loaded.
	/// </summary>
	public static string totalLevelsLoaded = "totalLevelsLoaded";

	/// <summary>
	/// The total scenes loaded.
	/// </summary>
	public static string totalScenesLoaded = "totalScenessLoaded";

	/// <summary>
	/// The total application activations.
	/// </summary>
	public static string totalApplicationActivations = "totalAppActivated";

	/// <summary>
	/// The total gold collected.
	/// </summary>
	public static string totalGoldCollected = "totalGoldCollected";
	
	/// <summary>
	/// The total gems collected.
	/// </summary>
	public static string totalGemsCollected = "totalGemsCollected";
	
	/// <summary>
	/// The total gold spent.
	/// </summary>
	public static string totalGoldSpent = "totalGoldSpent";
	
	/// <summary>
	/// The total gems spent.
	/// </summary>
	public static string totalGemsSpent = "totalGemsSpent";

	/// <summary>
	/// The total gold where real money was spent.
	/// </summary>
	public static string totalGoldBought = "totalGoldBought";

	/// <summary>
	/// The total gems where real money was spent.
	/// </summary>
	public static string totalGemsBought = "totalGemsBought";

	/// <summary>
	/// The success FB shares count.
	/// </summary>
	public static string successFBShares = "successFBShares";

	/// <summary>
	/// The rewarded FB shares count.
	/// </summary>
	public static string rewardedFBShares = "rewardedFBShares";

	/// <summary>
	/// The success twitter shares count.
	/// </summary>
	public static string successTwitterShares = "successTwitterShares";

	/// <summary>
	/// The rewarded twitter shares count.
	/// </summary>
	public static string rewardedTwitterShares = "rewardedTwitterShares";

	/// <summary>
	/// The inapp bought count.
	/// </summary>
	public static string inappBoughtCount = "inappBoughtCount";

	/// <summary>
	/// The total inapp value.
	/// </summary>
	public static string totalInappValue = "totalInappsValue";

	/// <summary>
	/// The last inapp value.
	/// </summary>
	public static string lastInappValue = "lastInappValue";

	/// <summary>
	/// The last inapp gameplay time.
	/// </summary>
	public static string lastInappGameplayTime = "lastInappGameplayTime";

	/// <summary>
	/// The verified inapp bought count.
	/// </summary>
	public static string inappVerifiedBoughtCount = "vinappBoughtCount";
	
	/// <summary>
	/// The total verified inapp value.
	/// </summary>
	public static string totalinappVerifiedValue = "vtotalInappsValue";
	
	/// <summary>
	/// The last verified inapp value.
	/// </summary>
	public static string lastinappVerifiedValue = "vlastInappValue";
	
	/// <summary>
	/// The last verified inapp gameplay time.
	/// </summary>
	public static string lastinappVerifiedGameplayTime = "vlastInappGameplayTime";
	
	/// <summary>
	/// The time challenges started
	/// </summary>
	public static string totalTimeChallengesStarted = "totalTimeChallengesStarted";
	
	/// <summary>
	/// The time challenges finished
	/// </summary>
	public static string totalTimeChallengesFinished = "totalTimeChallengesFinished";
	
	/// <summary>
	/// Total points collected in time challenge
	/// </summary>
	public static string totalPointsTimeChallenge = "totalPointsTimeChallenge";

	/// <summary>
	/// Total points collected in free play
	/// </summary>
	public static string totalPointsFreePlay = "totalPointsFreePlay";
}
