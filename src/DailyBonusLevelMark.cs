/*
 * Picks one level to carry the daily bonus and shows that level's mark icon. Awake sets the
 * singleton reference, and from Start on checkConditions polls DailyBonusController every 0.3
 * seconds. Once the bonus is ready, it picks a random level, shows only that level's icon and
 * stores the level with setRewardInLevel. After that it changes nothing more for the life of this
 * object.
 */
using UnityEngine;
using System;

public class DailyBonusLevelMark : MonoBehaviour {

	private const float CHECK_CONDITIONS_REPEAT_RATE = 0.3f;

	/// <summary>
	/// Pairs one mark icon with the level it stands for; every entry needs both set.
	/// </summary>
	[Serializable]
	public class DailyBonusLevelData
	{
		public GameObject markIcon;
		public LevelParams level;
	}

	public DailyBonusLevelData[] levels;
    private static DailyBonusLevelMark instance = null;
	/// <summary>
	/// Set once a level is chosen, so the random pick happens only once per instance.
	/// </summary>
	private bool levelMarked = false;

    public static DailyBonusLevelMark Instance {get{return instance;}}

	void Awake() {
        instance = this;
        showDailyBonus(false);
	}

	void Start () {
		InvokeRepeating("checkConditions", 0.1f, CHECK_CONDITIONS_REPEAT_RATE);
	}



    private void showDailyBonus(bool show, LevelParams level = null){
		if (show && level!=null) {
			for (int i = 0; i < levels.Length; i++) {
				// An entry matches when type, number and partNumber are all equal; the icon of
				// every other entry is hidden.
				if (levels[i].level.type == level.type && levels[i].level.number == level.number && levels[i].level.partNumber == level.partNumber) {
					levels[i].markIcon.SetActive(true);
				} else {
					levels[i].markIcon.SetActive(false);
				}
			}
		} else {
			for (int i = 0; i < levels.Length; i++) {
				levels[i].markIcon.SetActive(false);
			}
		}
    }

    private void checkConditions() {
        // don't show dailybonus first time for new players
        if (PrefsKeysMain.getFirstLaunch()) {
            showDailyBonus(false);
            return;
        }

		if (levelMarked) return;
		if (DailyBonusController.DailyBonusReady)
        {   
			LevelParams chosenLevel = Matchmaking.getRandomLevel();
			showDailyBonus(true, chosenLevel);
			DailyBonusController.setRewardInLevel(chosenLevel);
			levelMarked = true;
        }else
        {
			// While the bonus is not ready, a level of type None is stored, which
			// DailyBonusSpawner treats as no particular level.
			DailyBonusController.setRewardInLevel(new LevelParams(PrefsKeys.LevelType.None, 0, 0));
            showDailyBonus(false);
        }
    }

}
