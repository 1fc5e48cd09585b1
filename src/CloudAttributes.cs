using UnityEngine;
using LitJson;

/// <summary>
/// The player attributes kept in brainCloud: launch flag, versions, ads switch and quality. Sent
/// from prefs after login and after the remote settings are read; on a first login on a device
/// the cloud copy gives back what belongs to the player rather than the device (first version,
/// ads turned off by a purchase).
/// </summary>
public class CloudAttributes
{
	public const string firstLaunch = "firstLaunch";
	public const string firstVersion = "firstVersion";
	public const string lastVersion = "lastVersion";
	public const string currentVersion = "currentVersion";
	public const string adsEnabled = "adsEnabled";
	public const string quality = "quality";

	/// <summary>
	/// Returns the attributes as JSON text wrapped in a string JsonData, as CloudEntity's loaders do.
	/// </summary>
	public JsonData loadFromCurrentPrefs()
	{
		JsonData data = new JsonData();
		data[firstLaunch] = PrefsKeysMain.getFirstLaunch();
		data[firstVersion] = PrefsKeysMain.getFirstVersion();
		data[lastVersion] = PrefsKeysMain.getLastVersion();
		data[currentVersion] = PrefsKeysMain.getCurrentVersion();
		data[adsEnabled] = PrefsKeysMain.getAdsEnabled();
		data[quality] = PrefsKeysMain.getQuality(0);
		return data.ToJson();
	}

	/// <summary>
	/// The older first version wins, and ads stay off when either copy has them off. Values that
	/// are missing or don't parse are skipped.
	/// </summary>
	public static void saveAttributesFromCloudToPrefs(JsonData attributes)
	{
		int version;
		if (BrainCloudJsonHelper.JsonDataContainsKey(attributes, firstVersion)
			&& int.TryParse(attributes[firstVersion].ToString(), out version)
			&& version > 0 && version < PrefsKeysMain.getFirstVersion())
		{
			PrefsKeysMain.setFirstVersion(version);
		}

		bool ads;
		if (BrainCloudJsonHelper.JsonDataContainsKey(attributes, adsEnabled)
			&& bool.TryParse(attributes[adsEnabled].ToString(), out ads)
			&& !ads)
		{
			PrefsKeysMain.setAdsEnabled(false);
		}
	}
}
