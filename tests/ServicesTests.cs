/*
 * Drives the game's services through the test host: daily bonus, video and in-house ads, the
 * feedback popup, achievements and leaderboard, sharing, replays, reminders and analytics. Each
 * test first sets saved prefs or backend data, then starts the game or adds only the components it
 * needs, advances the host clock with Step, Run or RunUntil, and checks prefs, singletons and
 * recorded calls. Pause stands in for the OS sending the app away and back, which is how several
 * tests make controllers read saved state again. Each test ends by asserting that the host caught
 * no exceptions.
 */
using System;
using System.IO;
using System.Linq;
using BrainCloud;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class ServicesTests : GameTest
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test and no daily-bonus
	/// state carries over from one test to the next.
	/// </summary>
	public ServicesTests()
	{
		DailyBonusController.deleteDailyRewardPrefs();
		DailyBonusController.resetDailyReward();
	}

	/// <summary>The app goes to the background (true) or comes back (false), as the OS tells Unity.</summary>
	static void Pause(bool pause)
	{
		// Every live GameObject gets the message; DontRequireReceiver keeps objects without an
		// OnApplicationPause handler from raising an error.
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
			go.SendMessage("OnApplicationPause", pause, SendMessageOptions.DontRequireReceiver);
	}

	[Fact]
	public void DailyBonusPaysOnceADay()
	{
		StartToMainMenu();
		// The constructor cleared the bonus prefs, so a fresh start must find a bonus ready.
		Assert.True(DailyBonusController.DailyBonusReady);
		int gold = PrefsKeysMain.getGold();

		InfoFeedback.Instance.showDailyBonus(DailyBonusController.DaysInRow);
		Assert.True(Host.Send("DailyBonusCollect", "OnClick"));
		Host.Run(3f);
		// Send returns false the second time, so the collect button can't be pressed again and the
		// gold can't be paid twice.
		Assert.False(Host.Send("DailyBonusCollect", "OnClick"));

		Assert.Equal(gold + DailyBonusConfig.BASE_GOLD_REWARD, PrefsKeysMain.getGold());
		Assert.True(PrefsKeysDailyBonus.getDailyBonusCollected());
		// The pause and resume pair makes the controller look at the saved state again, and a
		// bonus collected today must stay not ready.
		Pause(true);
		Pause(false);
		Assert.False(DailyBonusController.DailyBonusReady);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>The last bonus was dated this many seconds ago; a day lasts 30 s in this build.</summary>
	static void LastBonus(int secondsAgo, bool collected, int daysInRow)
	{
		// The date is saved as DateTime ticks shifted back; with a 30 s day, 45 s ago falls
		// between one and two days back and 120 s ago is four days back.
		PrefsKeysDailyBonus.setDailyBonusLastDate(System.DateTime.Now.AddSeconds(-secondsAgo).Ticks);
		PrefsKeysDailyBonus.setDailyBonusCollected(collected);
		PrefsKeysDailyBonus.setDailyBonusDayInRow(daysInRow);
	}

	[Fact]
	public void DailyBonusStreakGoesOnTheNextDayAndStartsAgainAfterAMiss()
	{
		// Launched the next day after collecting day 2, and after day 5: the streak goes on, then wraps.
		LastBonus(45, true, 2);
		StartToMainMenu();
		Assert.True(DailyBonusController.DailyBonusReady);
		Assert.Equal(3, DailyBonusController.DaysInRow);
		LastBonus(45, true, 5);
		Pause(true);
		Pause(false);
		// Day 5 collected the previous day gives day 1, not day 6.
		Assert.Equal(1, DailyBonusController.DaysInRow);

		// Back the next day without having collected, or two days later: day 1 again, dated now.
		LastBonus(45, false, 3);
		Pause(true);
		Pause(false);
		Assert.True(DailyBonusController.DailyBonusReady && DailyBonusController.DaysInRow == 1);
		LastBonus(120, true, 3);
		Pause(true);
		Pause(false);
		Assert.True(DailyBonusController.DailyBonusReady && DailyBonusController.DaysInRow == 1);
		// Starting the streak over also dates the last bonus now; the 5 s window allows for host
		// time passing during the test.
		Assert.InRange(PrefsKeysDailyBonus.getDailyBonusLastDate(0), System.DateTime.Now.AddSeconds(-5).Ticks, System.DateTime.Now.Ticks);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AdShowsOnSceneStartOnceTheCooldownHasRun()
	{
		// Play time, levels loaded and ads enabled are saved before AdvancedAds is created.
		PrefsKeysMain.setTotalTimePlayed(60f);
		PrefsKeysMain.setLevelsLoaded(1);
		PrefsKeysMain.setAdsEnabled(true);
		int shown = Advertisement.ShownCount;
		new GameObject("AdvancedAds").AddComponent<AdvancedAds>();

		new GameObject("AdDisplayer").AddComponent<AdDisplayer>();
		// The first AdDisplayer shows nothing because the cooldown has not run; one second past
		// the Android threshold, a second AdDisplayer shows exactly one ad.
		Assert.Equal(shown, Advertisement.ShownCount);
		Host.Run(AdSettings.threshold_start_next_video_android + 1f);
		new GameObject("AdDisplayer").AddComponent<AdDisplayer>();

		Assert.Equal(shown + 1, Advertisement.ShownCount);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>An in-house ad served from this machine with one image: as an interstitial up to a count, and as a banner in a scene.</summary>
	static void ServeInHouseAd(int interstitials, string bannerScene)
	{
		// The ad's JSON and image are written under persistentDataPath and registered with the
		// backend as file URIs, so they are fetched like served files.
		string served = Path.Combine(Application.persistentDataPath, "served");
		Directory.CreateDirectory(served);
		File.WriteAllBytes(Path.Combine(served, "promo_image.png"), new byte[] { 137, 80, 78, 71 });
		// The interstitial may show in all scenes, the banner only in bannerScene; interstitial
		// displays are capped by the parameter and each kind may be clicked once.
		File.WriteAllText(Path.Combine(served, "promo.txt"), "{\"ID\":\"promo\",\"targetGameName\":\"OtherGame\",\"priority\":5,"
			+ "\"allowMixingInterstitialWithLowerPriority\":0,\"allowMixingBannerWithLowerPriority\":0,\"texturesBaseUrl\":\"\","
			+ "\"textureInterstitialNames\":\"promo_image.png\",\"textureBannerNames\":\"promo_image.png\",\"scenesInterstitialAvailable\":\"ALL\","
			+ "\"scenesBannerAvailable\":\"" + bannerScene + "\",\"showFreeUsers\":1,\"showPaidUsers\":1,\"targetUrlIOS\":\"itms://other\","
			+ "\"targetUrlAndroid\":\"market://details?id=other.game\",\"timeFromAppLaunch\":0,\"timeBetweenDisplays\":60,"
			+ "\"timeFromAppLaunchBanner\":0,\"timeBetweenDisplaysBanner\":60,\"saveTimeAsInterstitial\":0,\"timeFromInterstitial\":0,"
			+ "\"maxDisplayCountInterstitial\":" + interstitials + ",\"maxDisplayCountBanner\":3,\"maxClickedCountBanner\":1,\"maxClickedCountInterstitial\":1,"
			+ "\"conditions\":{}}");
		BrainCloudBackend.AddFile("promo.txt", new Uri(Path.Combine(served, "promo.txt")).AbsoluteUri);
		BrainCloudBackend.AddFile("promo_image.png", new Uri(Path.Combine(served, "promo_image.png")).AbsoluteUri);
		// Only the iOS list of active ad names is set, naming the ad by its ID.
		BrainCloudBackend.SetGlobalProperty("in_house_ads_active_names_ios", "promo");
	}

	[Fact]
	public void InHouseInterstitialShowsAndItsClickOpensTheTarget()
	{
		// Up to three interstitials; an empty banner scene list keeps the banner from showing.
		ServeInHouseAd(3, "");

		StartToMainMenu();
		Assert.True(Host.RunUntil(() => InHouseAdController.Instance.isDisplayingInterstitial, 10f));
		// Counts are kept per ad ID; true selects the interstitial counts.
		Assert.Equal(1, PrefsKeysInHouseAds.getAdDisplayedCnt("promo", true));

		Host.Send("InHouseAds", "inHouseAdPressed_Interstitial");

		Assert.Contains("market://details?id=other.game", Application.openedUrls);
		Assert.Equal(1, PrefsKeysInHouseAds.getAdClickedCnt("promo", true));
		// After the click the interstitial is closed and, with one allowed click, no longer among
		// the active interstitials.
		Assert.False(InHouseAdController.Instance.isDisplayingInterstitial);
		Assert.Empty(InHouseAdController.Instance.activeInHouseAdsInterstitials);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void InHouseBannerShowsInItsSceneAndItsClickOpensTheTarget()
	{
		// Zero interstitial displays, so only the banner can show, and only in the main menu.
		ServeInHouseAd(0, SceneManager.mainMenu);

		StartToMainMenu();
		Assert.True(Host.RunUntil(() => Shown("BannerPanel"), 15f));
		Assert.NotNull(GameObject.Find("BannerPanel").GetComponent<UITexture>().mainTexture);

		Assert.True(Host.Send("InHouseAdBanner", "OnClick"));
		Assert.Contains("market://details?id=other.game", Application.openedUrls);
		// false selects the banner counts.
		Assert.Equal(1, PrefsKeysInHouseAds.getAdClickedCnt("promo", false));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void FeedbackPopupShowsTheRewardAndCloses()
	{
		// Only the service objects are added, without loading a scene.
		Scenes.AddServices();
		InfoFeedbackGUI gui = UnityEngine.Object.FindObjectOfType<InfoFeedbackGUI>();

		InfoFeedback.Instance.showFeedback("Bought", 100);
		Host.Run(0.5f);
		Assert.True(gui.popupPanelAnimation.gameObject.activeSelf);
		Assert.Equal("Bought", gui.mainTitle.text);
		Assert.Equal("100", gui.goldValue.text);
		// Only gold was given, so the gems container stays hidden.
		Assert.False(gui.gemsContainer.activeSelf);

		Host.Send(gui.name, "hideFeedbackButtonCall");
		Host.Run(0.5f);
		Assert.False(gui.popupPanelAnimation.gameObject.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PlayTimeUnlocksItsAchievementAndScoresReachTheLeaderboard()
	{
		Start();
		Assert.True(Host.RunUntil(() => GPGameServices.Instance.isInited, 2f));
		// 700 s of play must reach the first play-time achievement but not the second.
		PrefsKeysMain.setTotalTimePlayed(700f);

		AchievementsController.Instance.CheckTimePlayedAchievements();
		GPGameServices.Instance.submitScore("level_1", 1234);

		Assert.True(GooglePlayManager.instance.GetAchievement(AchievementsAndroid.ID_PLAY_TIME_1).unlocked);
		Assert.False(GooglePlayManager.instance.GetAchievement(AchievementsAndroid.ID_PLAY_TIME_2).unlocked);
		Assert.Equal(1234, GooglePlayManager.instance.scores["level_1"]);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ShareFromTheCharacterScreenLogsInPostsTheScreenshotAndPaysTheFirstShare()
	{
		// Past its first level, so a first share's reward is on offer.
		PrefsKeysMain.setLevelsLoaded(1);
		StartToMainMenu();
		Assert.True(Host.Send("PlayButton", "OnClick"));
		// The Play button leads to the character customization scene before any level.
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == SceneManager.catCustomization, 10f));
		Host.Run(0.5f);
		int gems = PrefsKeysMain.getGems(0);

		Assert.True(Host.Send("PhotoButton", "OnClick"));
		Host.Run(0.5f);
		Assert.True(Host.Send("ShareFacebookButton", "OnClick"));
		Host.Run(3f);

		Assert.True(SA_Singleton<SPFacebook>.instance.IsLoggedIn);
		// A post ending in "[image]" shows the screenshot went with it.
		Assert.Contains(SA_Singleton<SPFacebook>.instance.posts, p => p.EndsWith("[image]"));
		Assert.Equal(1, PrefsKeysMain.getRewardedFBShares());
		// The first rewarded share pays 3 gems.
		Assert.Equal(gems + 3, PrefsKeysMain.getGems(0));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ReplayRecordsTheLevelAndShowsItsThumbnailAtTheEnd()
	{
		PrefsKeysMain.setReplaysOn(true);
		Scenes.AddServices();
		Host.Step();
		GameObject level = new GameObject("Replayer");
		EveryplayReplayer replayer = level.AddComponent<EveryplayReplayer>();
		// Two frames are built by hand, each with a texture and a hidden panel, to take the place
		// of the end screen's.
		replayer.frames = new EPFrame[2];
		for (int i = 0; i < 2; i++)
		{
			replayer.frames[i] = new GameObject("Frame" + i).AddComponent<EPFrame>();
			replayer.frames[i].frame = replayer.frames[i].gameObject.AddComponent<UITexture>();
			replayer.frames[i].replayPanel = new GameObject("ReplayPanel" + i);
			replayer.frames[i].replayPanel.SetActive(false);
		}
		Host.Step();
		// One step lets the controller start recording once replays are on.
		Assert.True(EveryplayController.Instance.getRecording());

		// The end screen, as RecordPopup runs it.
		Assert.True(EveryplayController.Instance.isRecordingAndReturnThumbnail());
		// Frame 1 is chosen as default, so its panel and texture are the ones checked after the
		// coroutines run.
		replayer.setDefaultFrame(1);
		replayer.startStopCoroutine();
		replayer.startShowFrameCoroutine();
		Host.Run(0.5f);

		Assert.True(EveryplayController.Instance.getRecordingFinished());
		Assert.True(replayer.frames[1].replayPanel.activeSelf);
		Assert.Same(EveryplayController.Instance.getThumbnail(), replayer.frames[1].frame.mainTexture);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RemindersAreScheduledOnPauseAndCancelledOnResume()
	{
		Start();
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == SceneManager.secondSplashScreen, 2f));

		Pause(true);
		// Going to the background schedules a reminder with the fast delay.
		Assert.Contains(AndroidNotificationManager.instance.scheduled, n => n.delaySeconds == NotificationConfig.Notification_delay_seconds_fast);
		Pause(false);

		// Coming back cancels every scheduled reminder.
		Assert.Empty(AndroidNotificationManager.instance.scheduled);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void EveryplayClickIsReportedOnceAsFirstAndEachTimeInTotal()
	{
		Start();
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == SceneManager.backendConnector, 5f));
		// Hits from startup are cleared so only the two clicks below are counted.
		GoogleAnalytics.Client.hits.Clear();
		new GameObject("EPHelper").AddComponent<EPHelper>();

		Host.Send("EPHelper", "everyplayLink");
		Host.Send("EPHelper", "everyplayLink");

		// Two clicks give one first-click hit and two total hits.
		Assert.Equal(1, GoogleAnalytics.Client.hits.Count(h => h.action == "everyplay_ClickedFirst"));
		Assert.Equal(2, GoogleAnalytics.Client.hits.Count(h => h.action == "everyplay_ClickedTotal"));
		Assert.Empty(Host.Exceptions);
	}
}
