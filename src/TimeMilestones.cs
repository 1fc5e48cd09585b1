/*
 * Play-time milestones are kept as two parallel arrays that share an index: thresholds in seconds
 * and their display labels. getNextMilestonePassed checks whether the milestone after the last one
 * reached has been passed. correctTimeMillestonesVersion remaps a stored milestone index after a
 * version change.
 */
using UnityEngine;

public class TimeMilestones : MonoBehaviour {


	/// <summary>
	/// Entries must stay aligned with timeMilestonesNames; index 0 is 300 seconds, labelled "0005
	/// min".
	/// </summary>
	public static int[] timeMilestones = new int[]{300, 600, 900, 1200, 1800, 2400, 3000, 3600, 4800, 6000, 7200, 9000, 10800, 14400, 21600, 28800, 36000, 43200, 54000, 72000, 90000, 108000, 144000, 180000, 216000, 252000, 288000, 324000, 360000, 432000, 540000, 720000, 1080000, 1800000, 3600000};
	public static string[] timeMilestonesNames = new string[]{"0005 min", "0010 min", "0015 min", "0020 min", "0030 min", "0040 min", "0050 min", "h: 1h", "h:1h 20 min", "h: 001h 40 min", "h: 002h", "h: 002,5h", "h: 003h", "h: 004h", "h: 006h", "h: 008h", "h: 010h", "h: 012h", "h: 015h", "h: 020h", "h: 025h", "h: 030h", "h: 040h", "h: 050h", "h: 060h", "h: 070h", "h: 080h", "h: 090h", "h: 100h", "h: 120h", "h: 150h", "h: 200h", "h: 300h", "h: 500h", "h: 1000h"};



	/// <summary>
	/// Negative input is treated as -1, so index 0 is checked next. With a last value of 0, index 1
	/// (600) is checked: timePlayed 601 gives true, while 600 gives false because the test is
	/// strict. Past the last entry it returns false.
	/// </summary>
	public static bool getNextMilestonePassed(int lastMilestoneAchieved, int timePlayed) {
		StaticHelpers.Log("TimeMilestones.getNextMilestone : " + lastMilestoneAchieved + " timePlayed: " + timePlayed);
		if (lastMilestoneAchieved<0) {
			lastMilestoneAchieved = -1;
		}
		lastMilestoneAchieved++;
		if (lastMilestoneAchieved >= timeMilestones.Length) {
			return false;
		}
		if (timeMilestones[lastMilestoneAchieved] < timePlayed) {
			return true;
		}
		return false; 
	}

	public static int getMilestoneTime(int index)  {
		return timeMilestones[index];
	}

	public static string getMilestoneName(int index)  {
		return timeMilestonesNames[index];
	}

	/// <summary>
	/// Applies only when the current version is 2000 or more and the last version is from 1500 to
	/// 1999. In that case stored indexes 17, 18 and 19 become 19, 23 and 28, and indexes 16 or
	/// below are left alone.
	/// </summary>
	public static void correctTimeMillestonesVersion()  {
		// TIMME MILESTONES
		if (PrefsKeysMain.getCurrentVersion(1000) >= 2000) {
			if (PrefsKeysMain.getLastVersion(1000) < 2000) {
				if (PrefsKeysMain.getLastVersion(1000) >= 1500) {
					int timeMilestone = PrefsKeysMain.getTimeMilestone();
					if (timeMilestone > 16) {
						if (timeMilestone == 19) {
							timeMilestone = 28;
						} else if (timeMilestone == 18) {
							timeMilestone = 23;
						} else if (timeMilestone == 17) {
							timeMilestone = 19;
						}
						PrefsKeysMain.setTimeMilestone(timeMilestone);
					}
				}
			}
		}
	}
}
