using UnityEngine;
using System.Collections;
using LitJson;

/// <summary>
/// Key checks on backend replies. Each one answers false for a null value or one that is not a
/// JSON object, so callers can test a reply before indexing it.
/// </summary>
public static class BrainCloudJsonHelper
{
	public static bool JsonDataContainsKey(JsonData data, string key)
	{
		if (data == null || !data.IsObject)
		{
			return false;
		}
		return ((IDictionary)data).Contains(key);
	}

	public static bool tDictionaryContainsKey(IDictionary dictionary, string key)
	{
		return dictionary != null && key != null && dictionary.Contains(key);
	}

	/// <summary>
	/// The object's fields by name (values are JsonData); null when data is not an object.
	/// </summary>
	public static IDictionary getDictionaryFromJsonData(JsonData data)
	{
		if (data == null || !data.IsObject)
		{
			return null;
		}
		return (IDictionary)data;
	}
}
