using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Scoring a mess in House, entered as the level chooser enters it: crashes and moved things score
/// on the HUD, the shelf's combo pays, a gem is picked up, a time challenge ends with its stars and
/// record saved; then the star, gold and record rules of PointController on their own.
/// </summary>
public class ScoreTests : GameTest
{
	/// <summary>What hits the prop, at what speed, as Unity reports a contact to it.</summary>
	static void Hit(string prop, GameObject by, float speed = 1f)
	{
		GameObject.Find(prop).SendMessage("OnCollisionEnter", new Collision { collider = by.collider, relativeVelocity = new Vector3(0, 0, speed) });
		Host.Step();
	}

	static string Text(string label)
	{
		return GameObject.Find(label).GetComponent<UILabel>().text;
	}

	[Fact]
	public void CrashesAndMovedThingsScoreOnTheHud()
	{
		EnterLevel(Scenes.House);
		GameObject floor = GameObject.Find("Floor");

		Hit("Vase", Player);
		Assert.Null(GameObject.Find("Vase"));
		Assert.True(GameObject.Find("VaseChunk1").GetComponent<FracturedChunk>().IsDetachedChunk);
		Assert.Null(GameObject.Find("VaseChunk1").transform.parent);
		Assert.Equal("1000", Text("PointsLabel"));
		Assert.Contains("GlassCrash", SoundManager.Instance.playedSFX);

		Hit("Plate", floor, 2f);
		Assert.NotNull(GameObject.Find("Plate"));
		Hit("Plate", floor, 4f);
		Assert.Null(GameObject.Find("Plate"));
		Assert.Equal("200", Text("PointsLabel"));

		Hit("Book", Player);
		GameObject.Find("Book").transform.position += new Vector3(1, 0, 0);
		Host.Run(1f);
		Assert.Equal("100", Text("PointsLabel"));
		Assert.Equal(1300, PrefsKeys.getTotalPointsFreePlay(0));

		Hit("Crate", floor);
		Assert.Null(GameObject.Find("Crate"));
		Assert.Contains("MetalCrash", SoundManager.Instance.playedSFX);
		Host.Run(1.5f);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ThreeCupsKnockedOffInTimeFinishTheShelfCombo()
	{
		EnterLevel(Scenes.House);
		int gold = GameplayResources.Instance.Gold;

		Hit("Cup1", Player);
		Hit("Cup2", Player);
		Assert.Equal("Cup2 +20 x2", Text("PartialComboLabel"));
		Assert.Equal("Cup2 +10", Text("SinglePointsLabel"));
		Hit("Cup3", Player);

		// Partial points 10, 20 and 30, then the reward 100.
		Assert.Equal(160, PointController.Instance.Points);
		Assert.StartsWith("Shelf cleared", Text("CompletedComboLabel"));
		Assert.Equal(gold + 30, GameplayResources.Instance.Gold);
		Assert.Equal((gold + 30).ToString(), Text("GoldLabel"));
		Assert.True(PrefsKeysCombo.getComboFinished("shelf", Scenes.House));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PickedUpGemIsPaidAndDoesNotComeBack()
	{
		EnterLevel(Scenes.House);
		int gems = PrefsKeysMain.getGems(0);
		GemScript gem = Object.FindObjectOfType<GemScript>();
		Assert.Equal("GemSpawner", gem.transform.parent.name);

		gem.SendMessage("OnTriggerEnter", Player.collider);
		Host.Step();
		Assert.Null(Object.FindObjectOfType<GemScript>());
		Assert.Equal(gems + 1, PrefsKeysMain.getGems(0));
		Assert.Equal(gems + 1, GameplayResources.Instance.Gems);
		Assert.Equal((gems + 1).ToString(), Text("GemsLabel"));

		Assert.True(Host.Send("GuiBindings", "restartPressed"));
		Host.Step();
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "House" && GameState.Instance.activeMainGameplay, 15f));
		Assert.Null(Object.FindObjectOfType<GemScript>());
		Assert.NotNull(Object.FindObjectOfType<GoldScript>());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TimeChallengeEndsWithItsStarsAndRecordSaved()
	{
		// Past its first level, so the record popup offers a first share's reward; the run is recorded.
		PrefsKeysMain.setLevelsLoaded(1);
		PrefsKeysMain.setReplaysOn(true);
		AnalyticsController.enableSocialReporting(true);
		EnterLevel(Scenes.House);
		int gems = PrefsKeysMain.getGems(0);
		GameObject clock = GameObject.Find("TimeChallengeClock");
		clock.SendMessage("OnTriggerEnter", Player.collider);
		Host.Run(0.5f);
		Assert.True(Host.Send("TipYes", "OnClick"));
		Assert.True(Host.RunUntil(() => GameState.Instance.timeChallenge && GameState.Instance.activeMainGameplay, 15f));

		Hit("Vase", Player);
		Assert.True(Host.RunUntil(() => GameState.Instance.timeChallengeFinished, 61f));
		Assert.Equal(MoveState.moveState.None, MoveState.Instance.currentMoveState);
		Host.Run(8f);
		Assert.False(Shown("Points"));

		Assert.Equal("1000", Text("RecordPoints"));
		Assert.Equal("+ 1", Text("RecordGemsValue"));
		Assert.Equal(1000, PrefsKeys.getLevelKeyInt(Scenes.House, PrefsKeys.LevelKey.Record));
		Assert.Equal(1, PrefsKeys.getLevelKeyInt(Scenes.House, PrefsKeys.LevelKey.Stars));
		Assert.Equal(1, PrefsKeys.getLevelKeyInt(Scenes.House, PrefsKeys.LevelKey.TimeChallengesFinished));
		Assert.Equal(gems + 1, PrefsKeysMain.getGems(0));
		// One star opens the Garden.
		Assert.True(PrefsKeys.loadLevelData(Scenes.Garden).unlocked);
		// Counted once, and the points start again from zero.
		Assert.Equal(1000, PrefsKeys.getTotalPointsTimeChallenge(0));
		Assert.Equal(0, PointController.Instance.Points);
		Assert.Equal(1000, SocialControllerPro.Instance.getLastTimeChallengePoints());

		// Sharing the run pays the share reward the popup offered: 3 gems for a first share.
		Assert.True(Host.Send("GuiBindings", "FBPressed"));
		Host.Run(3f);
		Assert.Equal(gems + 4, PrefsKeysMain.getGems(0));
		// The end and the rewarded share reach analytics.
		Assert.Contains(GameAnalyticsController.sentEvents, e => e.eventId == "Complete:TimeChallenge:" + Scenes.House.makeString() && e.value == 1000);
		Assert.Contains(GoogleAnalytics.Client.hits, h => h.action == "facebook_ShareRewardedFirst" && h.label == "House");
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>
	/// A time challenge under way in a level whose stars need 100, 200 and 300 points and pay 1, 2 and
	/// 3 gems, with the record and stars saved before; no scene, only the objects PointController reads.
	/// </summary>
	static PointController Challenge(int previousRecord, int previousStars, int pointsForOneGold = 0, int pointsStartGivingGold = 0)
	{
		LevelData level = new LevelData
		{
			levelParams = Scenes.House, levelPrefs = new LevelPrefs { record = previousRecord, stars = previousStars }, rewards = new List<RewardData>(),
			pointsOneStar = 100, pointsTwoStar = 200, pointsThreeStar = 300, gemsOneStar = 1, gemsTwoStar = 2, gemsThreeStar = 3,
			pointsForOneGold = pointsForOneGold, pointsStartGivingGold = pointsStartGivingGold
		};
		Levels levels = new GameObject("Levels").AddComponent<Levels>();
		levels.levels = new List<LevelData> { level };
		levels.activeLevelIndex = 0;
		new GameObject("GameplayResources").AddComponent<GameplayResources>();
		new GameObject("SocialControllerPro").AddComponent<SocialControllerPro>();
		GameState.Instance.timeChallenge = true;
		PointController points = PointController.Instance;
		points.createActiveTimeChallengeData();
		return points;
	}

	static TimeChallengeData Finish(PointController points, int score)
	{
		points.addPoints(score, true);
		return points.saveAndGetTimeChallengeFinishedData();
	}

	[Theory]
	[InlineData(99, 0)]
	[InlineData(200, 2)]
	[InlineData(300, 3)]
	public void StarsAreTheHighestThresholdReached(int score, int stars)
	{
		Assert.Equal(stars, Finish(Challenge(0, 0), score).starsReceived);
	}

	[Fact]
	public void GemsArePaidOnlyForStarsNewlyReached()
	{
		TimeChallengeData result = Finish(Challenge(150, 1), 250);

		Assert.Equal(2, result.starsReceived);
		Assert.Equal(0, result.gemsReceived1Star);
		Assert.Equal(2, result.gemsReceived2Star);
		Assert.Equal(0, result.gemsReceived3Star);
	}

	[Fact]
	public void FewerStarsThanBeforePayNoGems()
	{
		TimeChallengeData result = Finish(Challenge(350, 3), 120);

		Assert.Equal(1, result.starsReceived);
		Assert.Equal(0, result.gemsReceived1Star + result.gemsReceived2Star + result.gemsReceived3Star);
	}

	[Fact]
	public void AScoreEqualToTheRecordIsNoRecord()
	{
		TimeChallengeData result = Finish(Challenge(150, 0), 150);

		Assert.False(result.recordAchieved);
		Assert.Equal(150, result.previousRecord);
	}

	[Fact]
	public void GoldIsPaidPerPointsAboveTheStartWithinAQuarterEitherWay()
	{
		TimeChallengeData result = Finish(Challenge(0, 0, 100, 250), 1250);

		// 1000 points above the start at 100 a gold: 10 gold, times 75 to 125 percent.
		Assert.InRange(result.goldReceivedForStars, 7, 12);
	}

	[Theory]
	[InlineData(100, 250, 200)]
	[InlineData(0, 0, 1250)]
	public void NoGoldBelowTheStartOrWithoutARate(int pointsForOneGold, int pointsStartGivingGold, int score)
	{
		Assert.Equal(0, Finish(Challenge(0, 0, pointsForOneGold, pointsStartGivingGold), score).goldReceivedForStars);
	}
}
