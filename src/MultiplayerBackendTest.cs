/*
 * Exposes inspector fields for multiplayer settings: region and feature switches, gem and gold
 * reward values, tier limits, send rate and ping-kick thresholds. The nested BoolPerRegion pairs a
 * region string with an on/off flag, and several lists use it for per-region feature switches. No
 * field is read within this class, and Update is empty, so the component has no behaviour of its
 * own.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultiplayerBackendTest : MonoBehaviour {

	public bool save;
	public bool read;
	public bool canConnectToLocked;
	
	
	public bool  asia;
	public bool  au;
	public bool  eu;
	public bool  jp;
	public bool  us;

	public bool regionsContainEU;

	public bool privateGamesEnabled;
	public bool freePlayEnabled;
	public bool customGamesEnabled;

	/// <summary>
	/// Serializable, so the per-region lists show and can be edited in the inspector.
	/// </summary>
	[System.Serializable]
	public class BoolPerRegion {
		public string region;
		public bool isEnabled;
		public BoolPerRegion(string r, bool isEnabl) {
			region = r;
			isEnabled=isEnabl;
		}
	}
	public bool modifyRegions;
	public string regionsString;
	public int requiredMultiRoundsFirstTime;
	
	public float globalPtsMultiplier;

	public bool notificationsEnabled;

	public bool dbEnabled;
	public int dbGems;


	public int goldPerPlayer = 250;
	public float goldPerGem = 225;
	public float gemsProbability = 0.20f;
	public int minPlayersForGems = 4;

	public bool tier1enabled = true;
	public List<BoolPerRegion> tier1PerRegion = new List<BoolPerRegion>();
	public bool tier3enabled = true;
	public List<BoolPerRegion> tier3PerRegion = new List<BoolPerRegion>();

	public List<BoolPerRegion> canConnectPerRegion = new List<BoolPerRegion>();
	public List<BoolPerRegion> customGamesPerRegion = new List<BoolPerRegion>();
	public List<BoolPerRegion> privateGamesPerRegion = new List<BoolPerRegion>();
	public List<BoolPerRegion> freePlayPerRegion = new List<BoolPerRegion>();

	public int maxGamesWonTier1A = 3;
	public float maxCharacterPowerTier1A = 2000;
	public int maxGamesWonTier1B = 15;
	public float maxCharacterPowerTier1B = 500;
	public float minCharacterPowerTier3 = 800;
	public bool multiplayerEnabled = true;
	public int sendRate = 15;
	public bool autokickForPing = true;
	/// <summary>
	/// Set together with minPingAvgFactor and minTimeToKick, and only read elsewhere; none of the
	/// three is used in this class.
	/// </summary>
	public int minPingToKick = 400;
	public float minPingAvgFactor = 2.5f;
	public float minTimeToKick = 10;

	void Update () {
	
	}
}
