/*
 * Wraps SimpleCrypt key-value storage for backend-driven settings: bundle download bookkeeping,
 * store links, generic backend keys and A/B test state. Each get/set pair builds its key from a
 * fixed prefix plus a suffix, such as a version, bundle name, key or test id. Getters return a
 * default when nothing is stored. Bools are stored as int 1/0 and read as true only for 1. Many
 * keys include PrefsKeysMain.getCurrentVersion(1000), so a new app version starts from the
 * defaults. A/B tests have two key sets: one global test under fixed keys and per-id keys with "_"
 * plus the id appended.
 */
using UnityEngine;

public static class PrefsKeysBackend 
{

	/// <summary>
	/// The key is this prefix plus the version, e.g. version 7 gives "bundlesDownloaded_v_7".
	/// </summary>
	private static string bundlesDownloadedBase="bundlesDownloaded_v_";
	public static bool getBundlesDownloadedForCurrentVersion()
	{
		return getBundlesDownloadedForVersion(PrefsKeysMain.getCurrentVersion(1000));
	}
	public static void setBundlesDownloadedForCurrentVersion(bool val)
	{
		setBundlesDownloadedForVersion(val,PrefsKeysMain.getCurrentVersion(1000));
	}

	public static bool getBundlesDownloadedForVersion(int version)
	{
		// A missing key yields 0 and so false; any stored value other than 1 also reads as false.
		if(SimpleCrypt.GetInt(bundlesDownloadedBase+version.ToString(),0)==1) return true; else return false;
	}
	public static void setBundlesDownloadedForVersion(bool val, int version)
	{
		int intval=0;
		if(val) intval=1;
		SimpleCrypt.SetInt(bundlesDownloadedBase+version.ToString(),intval);
	}

	
	/// <summary>
	/// prefix marks uncached backend keys and store links; cachePrefix marks cached copies of
	/// backend keys.
	/// </summary>
	private static string prefix="analyticsback_";
	private static string cacheTag="cache";
	private static string cachePrefix="cached_";

	private static string OTHER_GAMES_LINK="otherGames";
	private static string OTHER_GAMES_LINK_GP="otherGamesGP";

	/// <summary>
	/// The Android link lives under prefix+"otherGamesGP" and the iOS link under
	/// prefix+"otherGames". Both share the uncached backend prefix, so
	/// setBackendKeyString("otherGames", ...) writes the same entry as setIOSMoreGamesLink.
	/// </summary>
	public static string getAndroidMoreGamesLink(string defaultLink)
	{
		return SimpleCrypt.GetString(prefix+OTHER_GAMES_LINK_GP,defaultLink); 
	}
	
	public static void setAndroidMoreGamesLink(string url)
	{
		SimpleCrypt.SetString(prefix+OTHER_GAMES_LINK_GP,url);
	}

	
	public static string getIOSMoreGamesLink(string defaultLink)
	{
		return SimpleCrypt.GetString(prefix+OTHER_GAMES_LINK,defaultLink); 
	}
	
	public static void setIOSMoreGamesLink(string url)
	{
		SimpleCrypt.SetString(prefix+OTHER_GAMES_LINK,url);
	}

	/// <summary>
	/// Keys join prefix, bundle name and current version with no separator, e.g. bundle "ui" at
	/// version 12 gives "bundle_downloaded_url_ui12".
	/// </summary>
	private static string bundleDownloadedPrefix="bundle_downloaded_url_";
	private static string bundleDownloadedVersionPrefix="bundle_downloaded_version_";

	public static string getDownloadedBundleUrl(string bundleName)
	{
		// Returns "1000" when no URL was stored for this bundle and version.
		string ret=SimpleCrypt.GetString(bundleDownloadedPrefix+bundleName+PrefsKeysMain.getCurrentVersion(1000).ToString(),"1000");
        return ret;
	}
	
	public static void setDownloadedBundleUrl(string bundleName, string url)
	{
		SimpleCrypt.SetString(bundleDownloadedPrefix+bundleName+PrefsKeysMain.getCurrentVersion(1000).ToString(),url);
	}

	public static int getDownloadedBundleVersion(string bundleName)
	{
		// Returns -100 when no version was stored for this bundle under the current app version.
		int ret=SimpleCrypt.GetInt(bundleDownloadedVersionPrefix+bundleName+PrefsKeysMain.getCurrentVersion(1000).ToString(),-100);
		return ret;
	}
	
	public static void setDownloadedBundleVersion(string bundleName, int ver)
	{
		SimpleCrypt.SetInt(bundleDownloadedVersionPrefix+bundleName+PrefsKeysMain.getCurrentVersion(1000).ToString(),ver);
	}
	/// <summary>
	/// One download URL per app version; the getter returns "1000" when it is unset.
	/// </summary>
	private static string bundleDownloadUrlForVersion="bundle_download_url_v";
	
	public static void setBundleDownloadUrl(string url)
	{
		SimpleCrypt.SetString(bundleDownloadUrlForVersion+PrefsKeysMain.getCurrentVersion(1000).ToString(),url);
	}
	
	public static string getBundleDownloadUrl()
	{
        return SimpleCrypt.GetString(bundleDownloadUrlForVersion + PrefsKeysMain.getCurrentVersion(1000).ToString(), "1000");
	}

	private static string bundle_urlSource="bundle_urlSource";

	/// <summary>
	/// The key is the prefix, then version, then number, e.g. version 12 and number 3 give
	/// "bundle_urlSource123".
	/// </summary>
	public static void setBundleUrlSource(int number, int version,string url)
	{
		SimpleCrypt.SetString(bundle_urlSource+version+number.ToString(),url);
	}

	public static string getBundleUrlSource(int number,int version, string defaultUrl)
	{
		return SimpleCrypt.GetString(bundle_urlSource+version+number.ToString(),defaultUrl);
	}

	private static string bundle_primary="bundle_primary";
	private static string bundle_max_source_count="bundle_max_source_count";
	/// <summary>
	/// The source count and the primary source index are both kept per version and read as 0 when
	/// unset.
	/// </summary>
	public static void setBundleMaxSources(int cnt,int version)
	{
		SimpleCrypt.SetInt(bundle_max_source_count+version,cnt);
	}
	public static int getBundleMaxSources(int version)
	{
		return SimpleCrypt.GetInt(bundle_max_source_count+version,0);
	}

	public static void setBundlePrimarySource(int cnt,int version)
	{
		SimpleCrypt.SetInt(bundle_primary+version,cnt);
	}
	public static int getBundlePrimarySource(int version)
	{
		return SimpleCrypt.GetInt(bundle_primary+version,0);
	}

	/// <summary>
	/// cached picks "cached_" over "analyticsback_"; getters default to cached=true.
	/// </summary>
	public static string getBackendKeyString(string key,string defaultValue="",bool cached=true)
	{
		string ret=SimpleCrypt.GetString((cached?cachePrefix:prefix)+key,defaultValue);
		return ret;
	}
	public static int getBackendKeyInt(string key,int defaultValue=0,bool cached=true)
	{
		int ret=SimpleCrypt.GetInt((cached?cachePrefix:prefix)+key,defaultValue);
		return ret;
	}
	public static float getBackendKeyFloat(string key,float defaultValue=0,bool cached=true)
	{
		float ret=SimpleCrypt.GetFloat((cached?cachePrefix:prefix)+key,defaultValue);
		return ret;
	}
	public static bool getBackendKeyBool(string key,bool defaultValue=false,bool cached=true)
	{
		bool ret=SimpleCrypt.GetInt((cached?cachePrefix:prefix)+key,defaultValue?1:0)==1?true:false;
		return ret;
	}

	/// <summary>
	/// Setters default to cached=false, the opposite of the getters, so a set then a get with
	/// defaults touch different keys; pass cached explicitly to read back what was written.
	/// </summary>
	public static void setBackendKeyString(string key,string value,bool cached=false)
	{
		SimpleCrypt.SetString((cached?cachePrefix:prefix)+key,value);
	}
	public static void setBackendKeyInt(string key,int value,bool cached=false)
	{
		SimpleCrypt.SetInt((cached?cachePrefix:prefix)+key,value);
	}
	public static void setBackendKeyFloat(string key,float value,bool cached=false)
	{
		SimpleCrypt.SetFloat((cached?cachePrefix:prefix)+key,value);
	}
	public static void setBackendKeyBool(string key,bool value,bool cached=false)
	{
		SimpleCrypt.SetInt((cached?cachePrefix:prefix)+key,value?1:0);
	}

    #region ABTEST
    /// <summary>
    /// These constants are the global single-test keys; the per-id methods below use the same names
    /// with "_" and the id appended.
    /// </summary>
    public const string abtest_name = "abtestVariantName";
    public const string abtest_active = "abtestActive";
    public const string abtest_id = "abtestID";
    public const string abtest_dimension = "abtestDimension";

    public static string getAbtestID()
    {
        return SimpleCrypt.GetString(abtest_id, "EMPTY_TEST");
    }

    public static void setAbtestID(string val)
    {
        SimpleCrypt.SetString(abtest_id, val);
    }
    public static string getAbtestIDS()
    {
        return SimpleCrypt.GetString("abtestIDs", "zjebany_string");
    }

    public static void setAbtestIDS(string val)
    {
        SimpleCrypt.SetString("abtestIDs", val);
    }

    public static int getAbtestDimension()
    {
        return SimpleCrypt.GetInt(abtest_dimension, -1);
    }

    public static void setAbtestDimension(int val)
    {
        SimpleCrypt.SetInt(abtest_dimension, val);
    }

    public static string getAbtestVariantName()
    {
        return SimpleCrypt.GetString(abtest_name, "inactive");
    }

    public static void setAbtestVariantName(string val)
    {
        SimpleCrypt.SetString(abtest_name, val);
    }

    /// <summary>
    /// True only when 1 is stored; unset reads as false.
    /// </summary>
    public static bool getAbtestEnabled()
    {
        return (SimpleCrypt.GetInt(abtest_active, 0)==1);
    }

    /// <summary>
    /// Disabling also clears the name and ID to empty and the dimension to -1. Enabling leaves them
    /// as they are, so set them separately.
    /// </summary>
    public static void setAbtestEnabled(bool val)
    {
        SimpleCrypt.SetInt(abtest_active, val ? 1 : 0);
        if (!val)
        {
            setAbtestVariantName(string.Empty);
            setAbtestID(string.Empty);
            setAbtestDimension(-1);
        }
    }

    /// <summary>
    /// Per-id defaults: dimension -1, variant name "EMPTY_TEST", enabled false.
    /// </summary>
    public static int getAbtestDimension(string id)
    {
        return SimpleCrypt.GetInt("abtestDimension_" + id, -1);
    }

    public static void setAbtestDimension(int val, string id)
    {
        SimpleCrypt.SetInt("abtestDimension_" + id, val);
    }

    public static string getAbtestVariantName(string id)
    {
        return SimpleCrypt.GetString("abtestVariantName_"+id, "EMPTY_TEST");
    }

    public static void setAbtestVariantName(string val, string id)
    {
        SimpleCrypt.SetString("abtestVariantName_" + id, val);
    }

    public static bool getAbtestEnabled(string id)
    {
        return (SimpleCrypt.GetInt("abtestActive_" + id, 0) == 1);
    }

    /// <summary>
    /// Per-id disabling resets the name and dimension; there is no per-id ID key to clear.
    /// </summary>
    public static void setAbtestEnabled(bool val, string id)
    {
        SimpleCrypt.SetInt("abtestActive_"+id, val ? 1 : 0);
        if (!val)
        {
            setAbtestVariantName(string.Empty, id);
            setAbtestDimension(-1, id);
        }
    }
    #endregion
}
