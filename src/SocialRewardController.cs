/*
 * Decides whether a share earns a reward, using the saved counts of rewarded shares and loaded
 * levels plus a random roll, and remembers the choice in currentReward. grantCurrentReward must
 * follow a getReward call that returned non-null. It bumps the share counters and adds gold or
 * gems through GameplayResources when that instance exists, or straight to prefs otherwise. It
 * then clears the pending reward.
 */
using UnityEngine;

public class SocialRewardController {

	/// <summary>
	/// Tiers are chosen by the rewarded-share count. The first tier needs 1 loaded level and always
	/// passes, because Random.value never exceeds 1. The second needs 30 levels and passes 25% of
	/// the time; later ones need 100 levels and pass 10% of the time.
	/// </summary>
	private const int firstShareLevelLoadRequirement = 1;
	private const float firstShareLevelLoadProbability = 1.0f;
	private const int secondShareLevelLoadRequirement = 30;
	private const float secondShareLevelLoadProbability = 0.25f;
	private const int nextSharesLevelLoadRequirement = 100;
	private const float nextSharesLevelLoadProbability = 0.10f;

	/// <summary>
	/// The false flag means gems: the first share pays 3 gems, the second 1 gem, and later shares
	/// 500 gold.
	/// </summary>
	static socialRewardData firstReward = new socialRewardData(false, 3);
	static socialRewardData secondReward = new socialRewardData(false, 1);
	static socialRewardData nextReward = new socialRewardData(true, 500);
	static socialRewardData currentReward = null;

	public static socialRewardData getReward() {
		// Offline players get null, and currentReward keeps whatever it held before.
		if(!ConnectionChecker.isConnectedToInternet()) 
			return null;
		int rewardedShares = PrefsKeysMain.getRewardedFBShares();
		int levelsLoaded = PrefsKeysMain.getLevelsLoaded();

		if(rewardedShares == 0) {
			if(levelsLoaded >= firstShareLevelLoadRequirement && Random.value <= firstShareLevelLoadProbability) {
				currentReward = firstReward;
				return firstReward;
			}
		}
		else if(rewardedShares == 1) {
			if(levelsLoaded >= secondShareLevelLoadRequirement && Random.value <= secondShareLevelLoadProbability) {
				currentReward = secondReward;
				return secondReward;
			}
		} 
		else if(levelsLoaded >= nextSharesLevelLoadRequirement && Random.value <= nextSharesLevelLoadProbability) {
			// Once past the 10% roll, a second roll gives the 1-gem reward about a third of the
			// time and 500 gold otherwise. That works out to roughly 3.3% and 6.7% per call.
			if(Random.value <= 0.333f) {
				currentReward = secondReward;
			return secondReward;

			} else {
			currentReward = nextReward;
			return nextReward;
			}
		}

		// A failed roll clears any reward left from an earlier call, so grantCurrentReward cannot
		// pay a stale one.
		currentReward = null;
		return null;
	}

	public static socialRewardData grantCurrentReward() {
	

		socialRewardData grantedReward = currentReward;
		// Raising the rewarded-share count is what moves getReward to its next tier.
		if(currentReward != null) {
			PrefsKeysMain.addSuccessFBShares();
			PrefsKeysMain.addRewardedFBShares();
			
			if(currentReward.RewardInGold) {
				// The in-game resources object is preferred when it exists. Otherwise prefs
				// receive both the balance and the collected total directly.
				if(GameplayResources.Instance != null)
					GameplayResources.Instance.addGold(currentReward.RewardValue, true, PrefsKeysMain.ResourcesSource.SocialReward);
				else {
					PrefsKeysMain.addGoldPositive(currentReward.RewardValue);
					PrefsKeysMain.addTotalGoldCollected(currentReward.RewardValue, PrefsKeysMain.ResourcesSource.SocialReward);
				}
			}

			else {
				if(GameplayResources.Instance != null)
					GameplayResources.Instance.addGems(currentReward.RewardValue, true, PrefsKeysMain.ResourcesSource.SocialReward);
				else {
					PrefsKeysMain.addGemsPositive(currentReward.RewardValue);
					PrefsKeysMain.addTotalGemsCollected(currentReward.RewardValue, PrefsKeysMain.ResourcesSource.SocialReward);
				}
			}
			
			currentReward = null;
		}
		else {
			Debug.LogError("SocialRewardController, grantCurrentReward(), SocialRewardController.currentReward == null !!!");
		}

		return grantedReward;
	}

	/// <summary>
	/// An immutable value pair. getReward returns the shared static instances rather than new
	/// objects.
	/// </summary>
	public class socialRewardData {
		private int rewardValue;
		private bool rewardInGold = true;

		public socialRewardData(bool rewardInGold, int rewardValue) {
			this.rewardInGold = rewardInGold;
			this.rewardValue = rewardValue;
		}

		public bool RewardInGold {
			get {
				return this.rewardInGold;
			}
		}

		public int RewardValue {
			get {
				return this.rewardValue;
			}
		}
	}
}
