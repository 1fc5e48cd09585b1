/*
 * Reads tunable settings from a backend JSON response held by a Unity component, and falls back to
 * a caller-supplied default when a key is missing or its text cannot be parsed. Every getter first
 * tries an A/B-test variant of the key, then the plain key, and reads that entry's "value" field
 * as text before converting it to string, int, float or bool. The AndCache getters also store the
 * result through PrefsKeysBackend under a preference key, and their two-argument forms use the
 * lookup key as that preference key. A static class alongside holds fixed outbound links, with two
 * helpers that each return one of them.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Globalization;


public class BrainCloudDataReceiver : MonoBehaviour {
	private const string cacheTag = "cache";
	
	/// <summary>
	/// The getters index this by key to read each entry's "value" field, while responseDictionary
	/// is used only to check that a key is present. Both need to hold the same response, or a key
	/// found in one may be missing from the other.
	/// </summary>
	protected JsonData responseJsonData;
	protected System.Collections.IDictionary responseDictionary;
	
	public string getPropertyIfKeyExists(string key, string valueToReplace)
	{
		// Active tests are scanned in list order and the first whose prefixed key exists wins. For
		// example, variant "B" with key "BASE_GEMS_REWARD" looks up "B_BASE_GEMS_REWARD". Once a
		// variant matches, the plain key is not consulted.
		bool isAbTestKey = false;
		if (ABTestSettings.getIfAnyTestIsActive())
		{
			for (int i = 0; i < ABTestSettings.activeTests.Count; i++)
			{
				
				if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, ABTestSettings.activeTests[i].variant + "_" +  key) == true)
				{
					valueToReplace = responseJsonData[ABTestSettings.activeTests[i].variant + "_" +  key]["value"].ToString();
					isAbTestKey = true;
					break;
				}
			}
		}
		
		if (isAbTestKey == false)
		{
			// Without a variant match the plain key is used. If it is absent too, the caller's
			// default comes back unchanged.
			if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, key) == true)
				valueToReplace = responseJsonData[key]["value"].ToString();
		}
		

		return valueToReplace;
	}

	/// <summary>
	/// Uses the same lookup as the string getter, but keeps the text in a local so it can be parsed
	/// afterwards.
	/// </summary>
	public int getPropertyIfKeyExists(string key, int valueToReplace)
	{
		// Stays empty when neither key exists, so the parse below fails and the default is
		// returned.
		string value = string.Empty;
		
		bool isAbTestKey = false;
		if (ABTestSettings.getIfAnyTestIsActive())
		{
			for (int i = 0; i < ABTestSettings.activeTests.Count; i++)
			{
				
				if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, ABTestSettings.activeTests[i].variant + "_" +  key) == true)
				{
					value = responseJsonData[ABTestSettings.activeTests[i].variant + "_" +  key]["value"].ToString();
					isAbTestKey = true;
					break;
				}
			}
		}
		
		if (isAbTestKey == false)
		{	

			if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, key) == true)
				value = responseJsonData[key]["value"].ToString();

		}


		int returnValue = valueToReplace;
		// TryParse uses the current culture and integer style, so text such as "1,000" or "2.5"
		// fails and gives the default. On failure the out value is zero, which is why the method
		// returns valueToReplace explicitly rather than returnValue.
		if (int.TryParse(value, out returnValue))
			return returnValue;

		return valueToReplace;
	}

	public float getPropertyIfKeyExists(string key, float valueToReplace)
	{
		string value = string.Empty;
		
		bool isAbTestKey = false;
		if (ABTestSettings.getIfAnyTestIsActive())
		{
			for (int i = 0; i < ABTestSettings.activeTests.Count; i++)
			{
				
				if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, ABTestSettings.activeTests[i].variant + "_" +  key) == true)
				{
					value = responseJsonData[ABTestSettings.activeTests[i].variant + "_" +  key]["value"].ToString();
					isAbTestKey = true;
					break;
				}
			}
		}
		
		if (isAbTestKey == false)
		{	

			if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, key) == true)
				value = responseJsonData[key]["value"].ToString();

		}
		
		
		// AllowThousands lets text such as "1,234.5" read as 1234.5, while "abc" or an empty
		// string fails and yields the default.
		float returnValue = valueToReplace;
		// Parsing uses the invariant culture, so the backend's dot decimal separator is read the
		// same on every device. Text that does not parse yields the default.
		if (float.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out returnValue))
			return returnValue;
		
		return valueToReplace;
	}

	public bool getPropertyIfKeyExists(string key, bool valueToReplace)
	{
		string value = string.Empty;

		bool isAbTestKey = false;
		if (ABTestSettings.getIfAnyTestIsActive())
		{
			for (int i = 0; i < ABTestSettings.activeTests.Count; i++)
			{
				
				if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, ABTestSettings.activeTests[i].variant + "_" +  key) == true)
				{
					value = responseJsonData[ABTestSettings.activeTests[i].variant + "_" +  key]["value"].ToString();
					isAbTestKey = true;
					break;
				}
			}
		}
		
		if (isAbTestKey == false)
		{	

			if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, key) == true)
				value = responseJsonData[key]["value"].ToString();
		}

		// The backend encodes booleans as integers: "1" gives true, any other integer such as "0"
		// or "2" gives false. Text like "true" does not parse as an integer, so the default is
		// kept.
		int returnValue = valueToReplace == true ? 1 : 0;
		if (int.TryParse(value, out returnValue))
		{
			if (returnValue == 1)
				return true;
			else
				return false;
		}
			
		return valueToReplace;
	}
	
	/// <summary>
	/// Only a plain-key hit is written to the preferences. A value taken from an A/B variant is
	/// returned but not cached, so any earlier cached value for prefsKey stays as it was.
	/// </summary>
	public string getPropertyIfKeyExistsAndCache(string prefsKey, string key, string valueToReplace)
	{
		bool isAbTestKey = false;
		if (ABTestSettings.getIfAnyTestIsActive())
		{
			for (int i = 0; i < ABTestSettings.activeTests.Count; i++)
			{
				
				if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, ABTestSettings.activeTests[i].variant + "_" +  key) == true)
				{
					valueToReplace = responseJsonData[ABTestSettings.activeTests[i].variant + "_" +  key]["value"].ToString();
					isAbTestKey = true;
					break;
				}
			}
		}
		
		if (isAbTestKey == false)
		{	
			if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, key) == true)
			{
				valueToReplace = responseJsonData[key]["value"].ToString();
				PrefsKeysBackend.setBackendKeyString(prefsKey, valueToReplace, true);
			}
		}

		return valueToReplace;
	}
	
	public int getPropertyIfKeyExistsAndCache(string prefsKey, string key, int valueToReplace)
	{
		// Logs the incoming default for this one preference key before the lookup.
		if (prefsKey == "BASE_GEMS_REWARD")
			Debug.Log("VALUE : " + valueToReplace);
		string value = string.Empty;
		
		bool isAbTestKey = false;
		if (ABTestSettings.getIfAnyTestIsActive())
		{
			for (int i = 0; i < ABTestSettings.activeTests.Count; i++)
			{
				
				if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, ABTestSettings.activeTests[i].variant + "_" +  key) == true)
				{
					value = responseJsonData[ABTestSettings.activeTests[i].variant + "_" +  key]["value"].ToString();
					isAbTestKey = true;
					break;
				}
			}
		}
		
		if (isAbTestKey == false)
		{	

			if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, key) == true)
				value = responseJsonData[key]["value"].ToString();

		}
		
		
	
		int returnValue = valueToReplace;
		// Unlike the string version, the parsed number is cached whether it came from a variant or
		// from the plain key. A missing key or unparsable text writes nothing and returns the
		// default.
		if (int.TryParse(value, out returnValue))
		{
			PrefsKeysBackend.setBackendKeyInt(prefsKey, returnValue, true);
			return returnValue;
		}
		
		return valueToReplace;
	}
	
	public float getPropertyIfKeyExistsAndCache(string prefsKey, string key, float valueToReplace)
	{
		string value = string.Empty;
		
		bool isAbTestKey = false;
		if (ABTestSettings.getIfAnyTestIsActive())
		{
			for (int i = 0; i < ABTestSettings.activeTests.Count; i++)
			{
				
				if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, ABTestSettings.activeTests[i].variant + "_" +  key) == true)
				{
					value = responseJsonData[ABTestSettings.activeTests[i].variant + "_" +  key]["value"].ToString();
					isAbTestKey = true;
					break;
				}
			}
		}
		
		if (isAbTestKey == false)
		{	

			if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, key) == true)
				value = responseJsonData[key]["value"].ToString();

		}
		
		float returnValue = valueToReplace;
		// The value is cached only after a successful invariant-culture parse, so a failed read
		// leaves the stored preference untouched.
		if (float.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out returnValue))
		{
			PrefsKeysBackend.setBackendKeyFloat(prefsKey, returnValue, true);
			return returnValue;
		}
		
		return valueToReplace;
	}
	
	public bool getPropertyIfKeyExistsAndCache(string prefsKey, string key, bool valueToReplace)
	{
		string value = string.Empty;
		
		bool isAbTestKey = false;
		if (ABTestSettings.getIfAnyTestIsActive())
		{
			for (int i = 0; i < ABTestSettings.activeTests.Count; i++)
			{
				
				if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, ABTestSettings.activeTests[i].variant + "_" +  key) == true)
				{
					value = responseJsonData[ABTestSettings.activeTests[i].variant + "_" +  key]["value"].ToString();
					isAbTestKey = true;
					break;
				}
			}
		}
		
		if (isAbTestKey == false)
		{	

			if (BrainCloudJsonHelper.tDictionaryContainsKey(responseDictionary, key) == true)
				value = responseJsonData[key]["value"].ToString();
			
		}
		
		int returnValue = valueToReplace == true ? 1 : 0;
		// Both integer branches store their result before returning, so "0" caches false and "1"
		// caches true. Non-numeric text caches nothing and returns the default.
		if (int.TryParse(value, out returnValue))
		{
			if (returnValue == 1)
			{
				PrefsKeysBackend.setBackendKeyBool(prefsKey, true, true);
				return true;
			}
			else
			{
				PrefsKeysBackend.setBackendKeyBool(prefsKey, false, true);
				return false;
			}
		}
		
		return valueToReplace;
	}
	
	
	/// <summary>
	/// Uses the lookup key as the preference key as well, so for example "BASE_GEMS_REWARD" is read
	/// and cached under the same name.
	/// </summary>
	public string getPropertyIfKeyExistsAndCache(string key, string valueToReplace)
	{
		return getPropertyIfKeyExistsAndCache(key, key, valueToReplace);
	}

	public int getPropertyIfKeyExistsAndCache(string key, int valueToReplace)
	{
		return getPropertyIfKeyExistsAndCache(key, key, valueToReplace);
	}

	public float getPropertyIfKeyExistsAndCache(string key, float valueToReplace)
	{
		return getPropertyIfKeyExistsAndCache(key, key, valueToReplace);
	}

	public bool getPropertyIfKeyExistsAndCache(string key, bool valueToReplace)
	{
		return getPropertyIfKeyExistsAndCache(key, key, valueToReplace);
	}
}


/// <summary>
/// Holds the fixed outbound links and the social page id. The URL fields are assignable statics,
/// while the page id is a compile-time constant.
/// </summary>
public static class GlobalURLs {
	public const string FACEBOOK_PAGE_ID = "YOUR_FACEBOOK_PAGE_ID";

	public static string TWITTER_PAGE = "https://twitter.com/ExampleGame";
	public static string FACEBOOK_PAGE = "https://www.facebook.com/pages/Example-Game/YOUR_FACEBOOK_PAGE_ID";

	public static string PROMO_SCREEN_LINK = "http://studio.example/promo_screen.png";
	public static string RECORD_SCREEN_LINK = "http://studio.example/promo_screen.png";
	
	public static string FULL_GAME_LINK = "https://itunes.apple.com/app/idYOUR_IOS_APP_ID?mt=8";
	public static string OTHER_GAMES_LINK = "https://itunes.apple.com/artist/example-studio/idYOUR_ARTIST_ID";
	public static string OTHER_GAMES_LINK_GP = "https://play.google.com/store/apps/developer?id=Example%20Studio";

	public static string IOS_GAME_LINK = "https://itunes.apple.com/app/idYOUR_IOS_APP_ID?mt=8";
	public static string ANDROID_GAME_LINK = "https://play.google.com/store/apps/details?id=com.examplestudio.examplegame";
	
	/// <summary>
	/// Returns the value held in ANDROID_GAME_LINK, with no platform check; the initial assignment
	/// is replaced before returning.
	/// </summary>
	public static string getGameLinkWithPlatform()
	{
		string returnUrl = OTHER_GAMES_LINK;

		returnUrl = ANDROID_GAME_LINK;
		
		return returnUrl;
	}

	/// <summary>
	/// Returns OTHER_GAMES_LINK_GP in every case.
	/// </summary>
	public static string getOtherGamesLinkWithPlatform()
	{
		string returnUrl = OTHER_GAMES_LINK;

		returnUrl = OTHER_GAMES_LINK_GP;		
		return returnUrl;
	}
}
