using UnityEngine;

/// <summary>
/// Asks brainCloud for the server time when it wakes and when the app resumes;
/// DailyBonusController checks the bonus once the time arrives.
/// </summary>
public class DailyBonusConditionChecker : MonoBehaviour {
	
	void Awake() {
		checkConditions();
	}

	void OnLevelWasLoaded (int level) {

	}

	void checkConditions()
	{
		BrainCloudWrapper.GetBC().TimeService.ReadServerTime(DailyBonusController.onSuccessTime, DailyBonusController.onFailureTime);
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if (!pauseStatus) checkConditions();
	}
}
