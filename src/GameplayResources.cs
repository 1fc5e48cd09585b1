using UnityEngine;

/// <summary>
/// The gold and gems of a gameplay scene: pays out pickups and rewards (saved in prefs and counted
/// by GeneralStatsCounter through ResourceController) and keeps the live balance that the HUD and
/// the time challenge read. Instance is the one in the loaded scene, or null outside gameplay.
/// </summary>
public class GameplayResources : MonoBehaviour
{
	private static GameplayResources instance;

	public static GameplayResources Instance
	{
		get { return instance; }
	}

	/// <summary>
	/// Layers that collect gems on touch; the player's layer is 15.
	/// </summary>
	public LayerMask playerLayer = 1 << 15;

	private int gold;
	private int gems;

	public int Gold
	{
		get { return gold; }
	}

	public int Gems
	{
		get { return gems; }
	}

	void Awake()
	{
		instance = this;
		LoadFromPrefs();
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	/// <summary>
	/// Takes the live balance from the saved one.
	/// </summary>
	public void LoadFromPrefs()
	{
		gold = PrefsKeysMain.getGold(0);
		gems = PrefsKeysMain.getGems(0);
	}

	/// <summary>
	/// For resources already saved elsewhere (purchases, daily bonus): updates the live balance
	/// only.
	/// </summary>
	public void addResourcesWithoutPrefs(int goldToAdd, int gemsToAdd)
	{
		gold += goldToAdd;
		gems += gemsToAdd;
		showOnHud();
	}

	/// <summary>
	/// Gold is silent by default, gems play their sound, as in ResourceController.
	/// </summary>
	public void addGold(int goldToAdd, PrefsKeysMain.ResourcesSource source)
	{
		addGold(goldToAdd, false, source);
	}

	/// <summary>
	/// Saves and counts the gold; amounts below 0 add nothing.
	/// </summary>
	public void addGold(int goldToAdd, bool playSound, PrefsKeysMain.ResourcesSource source)
	{
		ResourceController.addGold(goldToAdd, playSound, source);
		if (goldToAdd > 0)
		{
			gold += goldToAdd;
		}
		showOnHud();
	}

	public void addGems(int gemsToAdd, PrefsKeysMain.ResourcesSource source)
	{
		addGems(gemsToAdd, true, source);
	}

	public void addGems(int gemsToAdd, bool playSound, PrefsKeysMain.ResourcesSource source)
	{
		ResourceController.addGems(gemsToAdd, playSound, source);
		if (gemsToAdd > 0)
		{
			gems += gemsToAdd;
		}
		showOnHud();
	}

	/// <summary>
	/// The level's HUD follows the live balance.
	/// </summary>
	void showOnHud()
	{
		GameGUIController gui = FindObjectOfType<GameGUIController>();
		if (gui != null)
		{
			gui.setResources(gold, gems);
		}
	}

	/// <summary>
	/// Gives a reward by its type. Money pays its gold and gems (a random amount from the minimum
	/// up to the value, both included, when resourcesRandom is set). Level unlocks the level. Stuff
	/// unlocks the item and, for a first-time reward, also puts it on.
	/// </summary>
	public void addReward(RewardData reward, PrefsKeysMain.ResourcesSource source, bool playSound = true, bool isFirstTime = true)
	{
		if (reward == null)
		{
			return;
		}

		switch (reward.type)
		{
			case RewardData.RewardType.Money:
				int goldToAdd = reward.resourcesRandom ? Random.Range(reward.minGold, reward.gold + 1) : reward.gold;
				int gemsToAdd = reward.resourcesRandom ? Random.Range(reward.minGems, reward.gems + 1) : reward.gems;
				if (goldToAdd > 0)
				{
					addGold(goldToAdd, playSound, source);
				}
				if (gemsToAdd > 0)
				{
					addGems(gemsToAdd, playSound, source);
				}
				break;

			case RewardData.RewardType.Level:
				if (reward.levelParams == null || reward.levelParams.type == PrefsKeys.LevelType.None)
				{
					break;
				}
				PrefsKeys.setLevelKeyBool(reward.levelParams, PrefsKeys.LevelKey.Unlocked, true);
				if (Levels.Instance != null)
				{
					int index = Levels.Instance.getLevelIndex(reward.levelParams);
					if (index >= 0)
					{
						Levels.Instance.levels[index].levelPrefs.unlocked = true;
					}
				}
				break;

			case RewardData.RewardType.Stuff:
				PrefsKeys.saveStuffKey(reward.stuffType, reward.stuffIndex, PrefsKeys.StuffKey.Unlocked, true);
				PrefsKeys.saveStuffKey(reward.stuffType, reward.stuffIndex, PrefsKeys.StuffKey.Visible, true);
				if (isFirstTime)
				{
					PrefsKeys.setSelectedStuff(reward.stuffType, reward.stuffIndex);
				}
				break;
		}
	}
}
