/*
 * Spawns the dailyReward object at this object's position and rotation, once in Start, when the
 * daily bonus is ready.
 */
using UnityEngine;

public class DailyBonusSpawner : MonoBehaviour {

    public Object dailyReward;

    void Start () {

		if (DailyBonusController.DailyBonusReady) {
			LevelParams chosenLevel = Levels.Instance.getActiveLevel();
			// A stored level of any type other than None limits the spawn to that level, compared
			// by type, number and partNumber; with None, the reward appears only in multiplayer
			// mode.
			if (DailyBonusController.getRewardInLevel().type != PrefsKeys.LevelType.None) {
				if (chosenLevel.type == DailyBonusController.getRewardInLevel().type
				    && chosenLevel.number == DailyBonusController.getRewardInLevel().number
				    && chosenLevel.partNumber == DailyBonusController.getRewardInLevel().partNumber) {
					Instantiate (dailyReward, transform.position, transform.rotation); 
				}
			} else if (GameState.MultiplayerMode) {
				Instantiate (dailyReward, transform.position, transform.rotation);
			}
		}
    }
}
