using UnityEngine;

/// <summary>
/// Picks the quality level that suits the device on first launch and applies it. The choice is
/// QualityAndroidSettings' (screen size and tablet check) when one is set, else the current level.
/// </summary>
public class QualityInitializer : MonoBehaviour
{
	public QualityAndroidSettings androidSettings;

	public int getDeviceQuality()
	{
		int maxLevel = QualitySettings.names.Length - 1;
		if (androidSettings == null)
		{
			return QualitySettings.GetQualityLevel();
		}
		return Mathf.Clamp(androidSettings.AutoChooseQualityLevel(maxLevel), 0, maxLevel);
	}

	/// <summary>
	/// Applies quality only when it differs, since a change reloads the quality settings.
	/// </summary>
	public void applyQualityIfDifferent(int quality)
	{
		if (QualitySettings.GetQualityLevel() != quality)
		{
			QualitySettings.SetQualityLevel(quality);
		}
	}
}
