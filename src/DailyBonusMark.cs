/*
 * Shows or hides a group of daily bonus marks together, following
 * DailyBonusController.DailyBonusReady. Awake sets the singleton reference and hides all marks.
 * From Start on, checkConditions runs every 0.3 seconds and, unlike the level mark, never latches,
 * so the marks follow the flag both ways.
 */
using UnityEngine;

public class DailyBonusMark : MonoBehaviour {

	private const float CHECK_CONDITIONS_REPEAT_RATE = 0.3f;

	public GameObject[] dailyBonusMarks;
    private static DailyBonusMark instance = null;

    public static DailyBonusMark Instance {get{return instance;}}

	void Awake() {
        instance = this;
        showDailyBonus(false);
	}

	void Start () {
		InvokeRepeating("checkConditions", 0.1f, CHECK_CONDITIONS_REPEAT_RATE);
	}

    private void showDailyBonus(bool show){
        for (int i = 0; i < dailyBonusMarks.Length; i++) {
            dailyBonusMarks[i].SetActive(show);
        }
    }

    private void checkConditions() {
        // don't show dailybonus first time for new players
        if (PrefsKeysMain.getFirstLaunch()) {
            showDailyBonus(false);
            return;
        }

        if (DailyBonusController.DailyBonusReady)
        {
            showDailyBonus(true);
        }
        else
        {
            showDailyBonus(false);
        }
    }

}
