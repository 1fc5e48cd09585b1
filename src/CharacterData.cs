using UnityEngine;

/// <summary>
/// One playable character as MainCharacters lists it: its prefab, look, price, stats and the
/// saved state in prefsParams (a class, so the list's elements can be changed in place).
/// </summary>
[System.Serializable]
public class CharacterData
{
	public string displayName;
	public GameObject characterPrefab;
	public Material material;

	/// <summary>
	/// Saved state (visible, unlocked, purchased, used); number is the index used in its prefs
	/// and remote config keys.
	/// </summary>
	public StuffParams prefsParams = new StuffParams();

	public int gold;
	public int gems;
	public float mass = 1f;

	public WalkingStatsSerializable stats = new WalkingStatsSerializable();
	public AttackPlayerStatsSerial attackStats = new AttackPlayerStatsSerial();

	/// <summary>
	/// 0 or less keeps the distance set on the prefab.
	/// </summary>
	public float cameraDistance;
	public float scale = 1f;
	/// <summary>
	/// 0 or less scales the prefab's look-at height by scale instead.
	/// </summary>
	public float lookatHeight;

	public float hatScale = 1f;
	public float glassesScale = 1f;
	public float collarScale = 1f;
	public float shoesScale = 1f;

	public int Gold
	{
		get { return gold; }
		set { gold = value; }
	}

	public int Gems
	{
		get { return gems; }
		set { gems = value; }
	}

	public float Mass
	{
		get { return mass; }
		set { mass = value; }
	}
}
