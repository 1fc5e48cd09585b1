/*
 * Static settings for asset-bundle downloading. The primary and secondary lists give each bundle's
 * name and cache version. BundleDownloader uses them to choose what to fetch and to decide when
 * each phase is done, and it reads maxTimeForDownloadPrimary as its wait limit.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BundleWithVersion
{
    public string name;
    public int version;

    public BundleWithVersion(string n, int v)
    {
        name = n;
        version = v;
    }
}

public class BundleConfig : MonoBehaviour {

    public static float timeToDownloadAllBundles = 8.0f;
    public static float maxTimeForDownloadPrimary = 10.0f;

    public static string sourceUrl = "https://cdn.example/DogSimulator/";

    public static List<BundleWithVersion> PRIMARY_BUNDLES = new List<BundleWithVersion>
	{
        new BundleWithVersion("FirstBundle", 5)
	};

    public static List<BundleWithVersion> SECONDARY_BUNDLES = new List<BundleWithVersion>
	{
        new BundleWithVersion("SoundBundle", 1),
        new BundleWithVersion("ThirdBundle", 2)
	};
}
