using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A level's scoring props: a vase that breaks when the cat touches it, a plate that breaks when it
/// hits the floor fast, a book that scores once moved, a shelf of three cups whose combo pays gold
/// the first time, a crate of cargo that breaks on the floor and sends its carrier away, a gem and a
/// gold coin from spawners that count their pickups, and the record popup the time challenge ends
/// on (with its share reward).
/// </summary>
public static partial class Scenes
{
	static partial void AddScoreProps(GameObject level)
	{
		SoundManager sounds = SoundManager.Instance;
		foreach (string group in new[] { "GlassCrash", "CeramicCrash", "MetalCrash" })
		{
			if (!sounds.sfxGroups.ContainsKey(group))
				sounds.sfxGroups[group] = new List<AudioClip> { new AudioClip { name = group } };
		}

		ScoreBreakable(level.transform, "Vase", new Vector3(2, 0, 2), 1000, PointsOnCollision.CrashSounds.GlassCrash).instantPointsMask = 1 << PlayerLayer;
		ScoreBreakable(level.transform, "Plate", new Vector3(3, 0, 2), 200, PointsOnCollision.CrashSounds.CeramicCrash).conditionalPointsMask = 1 << GroundLayer;
		Points book = ScoreBody(level.transform, "Book", new Vector3(4, 0, 2)).AddComponent<Points>();
		book.PointsForMess = 100;

		GameObject shelf = ScoreProp(level.transform, "Shelf", new Vector3(2, 1, 4));
		Combo combo = shelf.AddComponent<Combo>();
		combo.comboName = "Shelf cleared";
		combo.comboID = "shelf";
		combo.levelUniqueID = true;
		combo.requiredItems = 3;
		combo.maxTimeBetweenHits = 1f;
		combo.pointsReward = 100;
		combo.rewardFirstTime = new RewardData { type = RewardData.RewardType.Money, gold = 30 };
		combo.rewardNextTime = new RewardData { type = RewardData.RewardType.Money, gold = 5 };
		combo.additionalReceiverData = new ComboReceiverData[0];
		for (int i = 1; i <= 3; i++)
		{
			PointsOnCollision cup = ScoreBody(shelf.transform, "Cup" + i, shelf.transform.position + new Vector3(i * 0.3f, 0, 0)).AddComponent<PointsOnCollision>();
			cup.PointsForMess = 10;
			cup.instantPointsMask = 1 << PlayerLayer;
		}

		GameObject carrier = ScoreProp(level.transform, "Carrier", new Vector3(5, 0, 4));
		ActivateNpcsAndRigidbodies walkAway = carrier.AddComponent<ActivateNpcsAndRigidbodies>();
		walkAway.activateNpcs = new List<ActivateNPC>();
		walkAway.changeStates = new List<InvokeStateChange>();
		walkAway.rigidbodyChangers = new List<ChangeRigidbodyProperties>();
		walkAway.animationChanges = new List<ChangeNPCAnimation>();
		GameObject crate = ScoreFracturable(level.transform, "Crate", new Vector3(5, 1, 4));
		crate.rigidbody.isKinematic = true;
		CargoCollision cargo = crate.AddComponent<CargoCollision>();
		cargo.instantPointsMask = 1 << GroundLayer;
		cargo.crashSound = CargoCollision.CrashSounds.MetalCrash;
		cargo.walkAwayActivate = carrier.AddComponent<CustomCargoStateChange>();

		// The gem comes for sure (whatever the game's gem rate) until it is picked up, then never
		// again in this level.
		RandomSpawner gems = ScoreSpawner(level.transform, "GemSpawner", new Vector3(-2, 0, 2), ScorePickup("Gem").AddComponent<GemScript>().gameObject);
		gems.spawnChanceFirstTime = gems.spawnChanceNextTime = 2f;
		gems.maxUsedCount = 1;
		ScoreSpawner(level.transform, "GoldSpawner", new Vector3(-3, 0, 2), ScorePickup("GoldCoin").AddComponent<GoldScript>().gameObject);

		ScoreRecordPopup(GameObject.Find("GUI") ?? level);
	}

	/// <summary>
	/// The Garden's pickups: gems that may lie at three spots (GemSpawner rolls none to three), and
	/// the party hat, which its spawner shows until it has been taken once: the cat walking into it
	/// ("send PartyHat OnTriggerEnter Player") wears it, and it is unlocked and selected.
	/// </summary>
	static void AddGardenPickups(Transform level, StuffInitializer stuff)
	{
		GemSpawner gems = ScoreProp(level, "GemSpots", new Vector3(6, 0, -6)).AddComponent<GemSpawner>();
		gems.gemObject = ScorePickup("Gem").AddComponent<GemScript>().gameObject;
		gems.spawnPoints = new List<Transform>();
		for (int i = 0; i < 3; i++)
			gems.spawnPoints.Add(ScoreProp(gems.transform, "GemSpot" + i, new Vector3(6 + i, 0, -6)).transform);

		RandomSpawner hats = ScoreProp(level, "PartyHatSpawner", new Vector3(-6, 0, -6)).AddComponent<RandomSpawner>();
		hats.saveInPrefs = true;
		hats.prefsID = "PartyHat";
		hats.maxUsedCount = 1;
		GameObject hat = ScoreProp(hats.transform, "PartyHat", hats.transform.position);
		hat.SetActive(false);
		hat.AddComponent<SphereCollider>().isTrigger = true;
		AddCustomStuff wear = hat.AddComponent<AddCustomStuff>();
		wear.rewardToGive = new RewardData { type = RewardData.RewardType.Stuff, stuffType = PrefsKeys.StuffType.Hat, stuffIndex = 2 };
		wear.isSelecting = true;
		wear.stuffInitializer = stuff;
		wear.useTrigger = wear.destroyOnCollision = true;
		wear.triggerMask = 1 << PlayerLayer;
		wear.playSound = true;
		wear.sound = Sound("fanfare");
		hats.objectToSpawn = hat;
	}

	static GameObject ScoreProp(Transform parent, string name, Vector3 position)
	{
		GameObject prop = new GameObject(name);
		prop.transform.parent = parent;
		prop.transform.position = position;
		return prop;
	}

	/// <summary>A loose thing that physics moves.</summary>
	static GameObject ScoreBody(Transform parent, string name, Vector3 position)
	{
		GameObject prop = ScoreProp(parent, name, position);
		prop.AddComponent<BoxCollider>();
		prop.AddComponent<Rigidbody>();
		return prop;
	}

	/// <summary>A body that breaks into two chunks.</summary>
	static GameObject ScoreFracturable(Transform parent, string name, Vector3 position)
	{
		GameObject prop = ScoreBody(parent, name, position);
		prop.AddComponent<customFracture>();
		for (int i = 1; i <= 2; i++)
		{
			GameObject chunk = ScoreProp(prop.transform, name + "Chunk" + i, position);
			chunk.AddComponent<FracturedChunk>();
			chunk.AddComponent<Rigidbody>().isKinematic = true;
		}
		return prop;
	}

	static PointsOnCollision ScoreBreakable(Transform parent, string name, Vector3 position, int points, PointsOnCollision.CrashSounds sound)
	{
		PointsOnCollision breakable = ScoreFracturable(parent, name, position).AddComponent<PointsOnCollision>();
		breakable.PointsForMess = points;
		breakable.crashSound = sound;
		return breakable;
	}

	static GameObject ScorePickup(string name)
	{
		GameObject pickup = Host.NewPrefab(name);
		pickup.AddComponent<SphereCollider>().isTrigger = true;
		return pickup;
	}

	/// <summary>Places its prefab at start and keeps its spawn and pickup counts for this level.</summary>
	static RandomSpawner ScoreSpawner(Transform parent, string name, Vector3 position, GameObject prefab)
	{
		RandomSpawner spawner = ScoreProp(parent, name, position).AddComponent<RandomSpawner>();
		spawner.isObjectAPrefab = true;
		spawner.objectToSpawn = prefab;
		spawner.saveInPrefs = true;
		spawner.prefsID = name;
		spawner.isLevelExclusive = true;
		return spawner;
	}

	/// <summary>
	/// The end-of-challenge score screen: title, points counted up, the stars earned and those of the
	/// record, gold and gems, its buttons, and the reward offered for sharing. Its panels start hidden.
	/// </summary>
	static void ScoreRecordPopup(GameObject gui)
	{
		GameObject popup = ScoreProp(gui.transform, "RecordPopup", Vector3.zero);
		popup.AddComponent<PanelAnimationInfo>();
		RecordPopup.GuiElements e = new RecordPopup.GuiElements();
		popup.AddComponent<RecordPopup>().elements = e;
		e.StarsAnimation = Panel("RecordStars", popup, false);
		e.FirstStarAlpha = ScoreStar(e.StarsAnimation.gameObject, "FirstStar", out e.FirstStarScale);
		e.SecondStarAlpha = ScoreStar(e.StarsAnimation.gameObject, "SecondStar", out e.SecondStarScale);
		e.ThirdStarAlpha = ScoreStar(e.StarsAnimation.gameObject, "ThirdStar", out e.ThirdStarScale);
		e.previousRecordStars = new[] { Sprite("RecordStar1", popup), Sprite("RecordStar2", popup), Sprite("RecordStar3", popup) };
		e.shakeClip = new AnimationClip { name = "shake" };
		e.TitleLabel = Label("RecordTitle", popup);
		e.TotalPoints = Label("RecordPoints", popup);
		e.previousRecord = Label("PreviousRecord", popup);
		e.GemAnimation = Panel("RecordGems", popup, false);
		e.GemAnimation.gameObject.AddComponent<Animation>();
		e.GemsSprite = Sprite("GemsIcon", e.GemAnimation.gameObject);
		e.gemsValue = Label("RecordGemsValue", e.GemAnimation.gameObject);
		e.GoldAnimation = Panel("RecordGold", popup, false);
		e.GoldSprite = Sprite("GoldIcon", e.GoldAnimation.gameObject);
		e.goldValue = Label("RecordGoldValue", e.GoldAnimation.gameObject);
		e.BackgroundAnimation = Panel("RecordBackground", popup, false);
		e.MainMenuAnimation = Panel("RecordMainMenu", popup, false);
		e.RestartAnimation = Panel("RecordRestart", popup, false);
		e.restartButtonPulse = e.RestartAnimation.gameObject.AddComponent<TweenScale>();
		e.ReturnAnimation = Panel("RecordReturn", popup, false);
		e.resumeButtonPulse = e.ReturnAnimation.gameObject.AddComponent<TweenScale>();
		e.CloseAnimation = Panel("RecordClose", popup, false);
		e.ShareWithFriends = ScoreProp(popup.transform, "ShareWithFriends", Vector3.zero).transform;
		e.FacebookAnimation = Panel("RecordFacebook", e.ShareWithFriends.gameObject, false);
		e.FacebookPosition = e.FacebookAnimation.transform;
		e.TwitterAnimation = Panel("RecordTwitter", e.ShareWithFriends.gameObject, false);
		e.TwitterPosition = e.TwitterAnimation.transform;
		PanelAnimationInfo rewardPanel = Panel("ShareReward", popup, false);
		e.rewardPopup = rewardPanel.gameObject.AddComponent<RewardPopup>();
		e.rewardPopup.panelAnimation = rewardPanel;
		e.rewardPopup.RewardValue = Label("ShareRewardValue", rewardPanel.gameObject);
		e.rewardPopup.GoldObject = Sprite("ShareRewardGold", rewardPanel.gameObject).gameObject;
		e.rewardPopup.GemsObject = Sprite("ShareRewardGems", rewardPanel.gameObject).gameObject;
	}

	/// <summary>A star that drops in (scale) and fades in (alpha); hidden and still until shown.</summary>
	static TweenAlpha ScoreStar(GameObject parent, string name, out TweenScale scale)
	{
		GameObject holder = ScoreProp(parent.transform, name + "Holder", Vector3.zero);
		UISprite star = Sprite(name, holder);
		star.alpha = 0f;
		scale = star.gameObject.AddComponent<TweenScale>();
		scale.enabled = false;
		TweenAlpha alpha = star.gameObject.AddComponent<TweenAlpha>();
		alpha.enabled = false;
		return alpha;
	}
}
