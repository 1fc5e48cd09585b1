/*
 * Credits gold or gems to stored prefs, can play a capped sound, and records positive amounts as
 * collected statistics by source.
 */
using UnityEngine;

public class ResourceController : MonoBehaviour {
	
	/// <summary>
	/// This shortcut never plays a sound, while the gems shortcut plays one by default.
	/// </summary>
	public static void addGold(int goldToAdd, PrefsKeysMain.ResourcesSource source = PrefsKeysMain.ResourcesSource.None) {
		addGold(goldToAdd, false, source);
	}
	
	public static void addGold(int goldToAdd, bool playSound, PrefsKeysMain.ResourcesSource source = PrefsKeysMain.ResourcesSource.None) {
		// Negative amounts become 0, so e.g. addGold(-5) leaves the total unchanged and records no
		// statistic.
		if (goldToAdd < 0) {
			goldToAdd = 0; //for now resource substraction happens on storage-level (not from outside)
		}
		
		PrefsKeysMain.addGold(goldToAdd);
		if (playSound) {
			SoundManager.PlayCappedSFX(GAMESounds.goldSound, GAMESounds.CAPPED_ID, SoundManager.Instance.volumeSFX, SoundManager.Instance.pitchSFX);
		}
		
		// Skipped when no stats counter exists or nothing was added.
		if (GeneralStatsCounter.Instance != null && goldToAdd > 0) {
			GeneralStatsCounter.Instance.addTotalGoldCollected(goldToAdd, source);
		}
	}
	
	public static void addGems(int gemsToAdd, PrefsKeysMain.ResourcesSource source = PrefsKeysMain.ResourcesSource.None) {
		addGems(gemsToAdd, true, source);
	}
	
	/// <summary>
	/// Mirrors the gold path, using the gem sound and gem statistics.
	/// </summary>
	public static void addGems(int gemsToAdd, bool playSound, PrefsKeysMain.ResourcesSource source = PrefsKeysMain.ResourcesSource.None) {
		if (gemsToAdd < 0) {
			gemsToAdd = 0; //for now resource substraction happens on storage-level (not from outside)
		}
		
		PrefsKeysMain.addGems(gemsToAdd);
		if (playSound) {
			SoundManager.PlayCappedSFX(GAMESounds.gemSound, GAMESounds.CAPPED_ID, SoundManager.Instance.volumeSFX, SoundManager.Instance.pitchSFX);
		}
		
		if (GeneralStatsCounter.Instance != null && gemsToAdd > 0) {
			GeneralStatsCounter.Instance.addTotalGemsCollected(gemsToAdd, source);
		}
	}
}
