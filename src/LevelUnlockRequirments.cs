/*
 * Holds a level together with the points and stars needed to unlock it.
 */
using UnityEngine;

public class LevelUnlockRequirments {
	public LevelParams level;
	public int points;
	public int stars;

	public LevelUnlockRequirments(LevelParams lvl, int pointsToUnlock, int starsToUnlock) {
		level = lvl;
		points = pointsToUnlock;
		stars = starsToUnlock;
	}
}
