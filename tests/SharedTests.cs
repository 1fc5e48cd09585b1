/*
 * Exercises the gameplay economy and panel animations on the GameTest host. Gold and gems added
 * during play must land in both the saved prefs and GameplayResources' live balance, and only that
 * income counts toward the lifetime totals. Stuff rewards, the stats counter's timers and
 * milestones, and PanelAnimationInfo's show and hide are checked by stepping Host's simulated
 * time. Each test seeds prefs before creating the component, and the asserts show the component's
 * starting balance comes from those prefs.
 */
using UnityEngine;
using Xunit;

public class SharedTests : GameTest
{
	static GameplayResources NewGameplayResources()
	{
		// A bare component with no scene, created after the test has seeded prefs so that it
		// starts from those values.
		return new GameObject("GameplayResources").AddComponent<GameplayResources>();
	}

	static RewardData Money(int gold, int gems)
	{
		return new RewardData { type = RewardData.RewardType.Money, gold = gold, gems = gems };
	}

	[Fact]
	public void GoldAndGemsAddedInPlayAreSavedAndCounted()
	{
		PrefsKeysMain.setGold(100);
		PrefsKeysMain.setGems(5);
		GameplayResources resources = NewGameplayResources();

		// Both sources, Combo and None, feed the lifetime totals.
		resources.addReward(Money(50, 2), PrefsKeysMain.ResourcesSource.Combo);
		resources.addGems(1, PrefsKeysMain.ResourcesSource.None);

		// Traced: 100 + 50 = 150 gold and 5 + 2 + 1 = 8 gems. The lifetime totals rise only by
		// what was added here, 50 gold and 2 + 1 = 3 gems, not by the seeded balance.
		Assert.Equal(150, PrefsKeysMain.getGold());
		Assert.Equal(8, PrefsKeysMain.getGems());
		Assert.Equal(150, resources.Gold);
		Assert.Equal(8, resources.Gems);
		Assert.Equal(50, PrefsKeysMain.getTotalGoldCollected());
		Assert.Equal(3, PrefsKeysMain.getTotalGemsCollected());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void NegativeAmountsAddNothing()
	{
		PrefsKeysMain.setGold(10);
		GameplayResources resources = NewGameplayResources();

		// A negative amount is ignored rather than subtracted: prefs and the live balance stay at
		// 10, and the lifetime gold total stays 0.
		resources.addGold(-5, true, PrefsKeysMain.ResourcesSource.Interaction);

		Assert.Equal(10, PrefsKeysMain.getGold());
		Assert.Equal(10, resources.Gold);
		Assert.Equal(0, PrefsKeysMain.getTotalGoldCollected());
	}

	[Fact]
	public void PurchasedResourcesOnlyMoveTheLiveBalance()
	{
		PrefsKeysMain.setGems(3);
		GameplayResources resources = NewGameplayResources();

		// The purchase has already written the prefs; the scene's balance follows.
		PrefsKeysMain.setGems(13);
		// Only the live balance moves: 3 + 10 = 13 matches the prefs the purchase already wrote.
		// Bought gems are not counted as collected, so the lifetime total stays 0.
		resources.addResourcesWithoutPrefs(0, 10);

		Assert.Equal(13, resources.Gems);
		Assert.Equal(13, PrefsKeysMain.getGems());
		Assert.Equal(0, PrefsKeysMain.getTotalGemsCollected());
	}

	[Fact]
	public void RandomRewardStaysWithinItsRange()
	{
		GameplayResources resources = NewGameplayResources();
		RewardData reward = Money(10, 0);
		reward.resourcesRandom = true;
		reward.minGold = 5;

		// Twenty draws with minGold 5 and gold 10, where each single increase must fall within 5
		// to 10 inclusive.
		for (int i = 0; i < 20; i++)
		{
			int before = resources.Gold;
			resources.addReward(reward, PrefsKeysMain.ResourcesSource.Interaction, false, false);
			Assert.InRange(resources.Gold - before, 5, 10);
		}
	}

	[Fact]
	public void FirstTimeStuffRewardIsPutOnAndRepeatOnlyUnlocks()
	{
		GameplayResources resources = NewGameplayResources();
		RewardData hat = new RewardData { type = RewardData.RewardType.Stuff, stuffType = PrefsKeys.StuffType.Hat, stuffIndex = 3 };
		RewardData glasses = new RewardData { type = RewardData.RewardType.Stuff, stuffType = PrefsKeys.StuffType.Glasses, stuffIndex = 2 };

		// The hat, added with both flags true, is unlocked and selected. The glasses, added with
		// both flags false, are only unlocked, and the selected glasses index is not 2.
		resources.addReward(hat, PrefsKeysMain.ResourcesSource.Interaction, true, true);
		resources.addReward(glasses, PrefsKeysMain.ResourcesSource.None, false, false);

		Assert.True(PrefsKeys.getStuffParams(PrefsKeys.StuffType.Hat, 3).unlocked);
		Assert.Equal(3, PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Hat));
		Assert.True(PrefsKeys.getStuffParams(PrefsKeys.StuffType.Glasses, 2).unlocked);
		Assert.NotEqual(2, PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Glasses));
	}

	[Fact]
	public void AppTimeIsCountedApartFromPlayTimeAndMilestonesMarkedAndReportedOnceAnalyticsIsOn()
	{
		GeneralStatsCounter counter = GeneralStatsCounter.Instance;
		counter.StartStatsCounter();
		// Three simulated seconds with the counter running add app-active time, checked within 2
		// to 3.1 s, but no play time. A milestone value of -1 means none has been reached.
		Host.Run(3f);
		Assert.InRange(PrefsKeysMain.getTotalTimeAppActive(), 2f, 3.1f);
		Assert.Equal(0f, PrefsKeysMain.getTotalTimePlayed());
		Assert.Equal(-1, PrefsKeysMain.getTimeMilestone());

		// 301 s played passes the first milestone, 300 s, which is reported where its reports are on.
		PrefsKeysMain.setTotalTimePlayed(301f);
		// The milestone reporting pref and the counter's analytics switch are both on. Right after
		// enableAnalytics, with no host time run, milestone 0 is stored and a hit named for it is
		// sent.
		PrefsKeysAnalytics.SetTimeMilestoneReportingEnabled(true);
		counter.enableAnalytics(true);

		Assert.Equal(0, PrefsKeysMain.getTimeMilestone());
		Assert.Contains(GoogleAnalytics.Client.hits, h => h.action == TimeMilestones.getMilestoneName(0));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LoadingPanelAnimatesAwayAndNotifiesItsReceiver()
	{
		GameObject bar = new GameObject("LoadingBar");
		PanelAnimationInfo panel = bar.AddComponent<PanelAnimationInfo>();
		LoadingBar loadingBar = bar.AddComponent<LoadingBar>();
		loadingBar.isOn = true;
		loadingBar.progressBar = true;
		loadingBar.GUIelements = new LoadingBar.GUIElements
		{
			loadingSign = new GameObject("LoadingSign"),
			progressBar = new GameObject("ProgressBar").AddComponent<UISlider>(),
			progressBarPercentage = new GameObject("Percentage").AddComponent<UILabel>(),
			slicedCircle = new GameObject("SlicedCircle").AddComponent<UISprite>(),
			rotatingCircle = new GameObject("RotatingCircle").transform,
			statickBlackPanel = new GameObject("BlackPanel").AddComponent<UIPanel>()
		};
		// The loading screen after an additive load: told that its panel is gone, it drops its root.
		// Its own Start and Update, which would load the selected level, are off.
		LoadingController receiver = new GameObject("LoadingController").AddComponent<LoadingController>();
		receiver.enabled = false;
		receiver.GetComponent<LoadingBar>().enabled = false;
		receiver.loadAdditive = true;
		receiver.root = new GameObject("LoadingRoot");
		// One step lets the new components run their start-up before any animation begins.
		Host.Step();

		// The bar stays active while its panel animates out. When the animation ends, the receiver
		// gets notificationFromAnimation and drops its root, and by then the bar is inactive;
		// RunUntil allows up to 2 s.
		loadingBar.animatePanelWithNotify(receiver.gameObject, "notificationFromAnimation");
		Assert.True(bar.activeSelf);
		Assert.True(Host.RunUntil(() => receiver.root == null, 2f));
		Assert.False(bar.activeSelf);

		// Shown again, it tells no one.
		receiver.root = new GameObject("LoadingRoot");
		// Animating in does not reuse the earlier notification target: a second later the bar is
		// shown and the root still exists.
		panel.Animate(true);
		Assert.True(bar.activeSelf);
		Host.Run(1f);
		Assert.True(bar.activeSelf);
		Assert.NotNull(receiver.root);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PopupShowsWhileTheGameIsPaused()
	{
		GameObject popup = new GameObject("TimeToUpgrade");
		UIPanel uiPanel = popup.AddComponent<UIPanel>();
		PanelAnimationInfo panel = popup.AddComponent<PanelAnimationInfo>();
		TimeToUpgradeCharacter upgrade = new GameObject("Upgrade").AddComponent<TimeToUpgradeCharacter>();
		upgrade.panelAnimation = panel;
		// With no time run, the popup is already inactive after this call.
		panel.Animate(false, true);
		Assert.False(popup.activeSelf);

		// show must bring the popup up at full alpha within a second, and hide must deactivate it
		// within another.
		upgrade.show();
		Host.Run(1f);

		Assert.True(popup.activeSelf);
		Assert.Equal(1f, uiPanel.alpha);
		upgrade.hide();
		Host.Run(1f);
		Assert.False(popup.activeSelf);
	}

	[Fact]
	public void SlidingPanelComesBackToItsPlace()
	{
		GameObject go = new GameObject("Menu");
		go.transform.localPosition = new Vector3(10f, 20f, 0f);
		PanelAnimationInfo panel = go.AddComponent<PanelAnimationInfo>();
		panel.Fade = false;

		// With Fade off the panel slides: one step already moves it away from (10, 20, 0), and
		// animating back in must restore exactly that position.
		panel.Animate(false);
		Host.Step();
		Assert.NotEqual(new Vector3(10f, 20f, 0f), go.transform.localPosition);
		Host.Run(1f);
		panel.Animate(true);
		Host.Run(1f);

		Assert.True(go.activeSelf);
		Assert.Equal(new Vector3(10f, 20f, 0f), go.transform.localPosition);
	}
}
