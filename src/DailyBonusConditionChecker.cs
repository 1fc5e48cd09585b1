using UnityEngine;

/// <summary>
/// Every method here, including the Unity callbacks, is empty.
/// </summary>
public class DailyBonusConditionChecker : MonoBehaviour {
	
	void Awake() {

	}

	void OnLevelWasLoaded (int level) {

	}

	void checkConditions()
	{
	
	}

	void OnApplicationPause(bool pauseStatus)
	{
	}
}
