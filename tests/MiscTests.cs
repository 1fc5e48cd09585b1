/*
 * Loads the game's test scenes directly with Host.LoadScene and checks the helper components
 * placed in them. These cover drag and physics helpers, billboards, material and quality swaps,
 * sound and analytics reporters, the GUI test menu, bundle retexturing, the test level, prefs
 * clearing and the version migration. Most tests load the scene named test and step once before
 * reading component state found by object name. Some scenes change game statics that outlive a
 * scene. The class records those statics when it is constructed and puts them back in its explicit
 * Dispose before the base reset runs.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using Xunit;

/// <summary>The developer's scenes (example/Scenes.Misc.cs) and the small helpers in them.</summary>
public class MiscTests : GameTest, IDisposable
{
	/// <summary>
	/// C# runs field initializers before the base constructor, so these hold the values from before
	/// GameTest's constructor sets MultiplayerMode to true.
	/// </summary>
	readonly bool tier1 = MatchmakingConfigData.tier1enabled, tier3 = MatchmakingConfigData.tier3enabled, multiplayer = GameState.MultiplayerMode;

	/// <summary>
	/// The explicit re-implementation is what xUnit calls through IDisposable, instead of the base
	/// Dispose. It restores the statics and gravity, which gravityAttack sets to zero, then calls
	/// the inherited Dispose to reset the engine.
	/// </summary>
	void IDisposable.Dispose()
	{
		// The game's statics that these scenes change outlive a scene.
		MatchmakingConfigData.tier1enabled = tier1;
		MatchmakingConfigData.tier3enabled = tier3;
		GameState.MultiplayerMode = multiplayer;
		Physics.gravity = new Vector3(0, -9.81f, 0);
		Dispose();
	}

	/// <summary>
	/// If no object has that name, GameObject.Find returns null and the GetComponent call throws,
	/// so a missing object fails the test at the lookup.
	/// </summary>
	static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>
	/// One Step after loading lets the scene's first frame run before any assertion reads its
	/// state.
	/// </summary>
	static void LoadTest()
	{
		Host.LoadScene("test");
		Host.Step();
	}

	[Fact]
	public void DragTestBedParksTheSphereRunsAttacksAndReloadsOnCancel()
	{
		LoadTest();
		Assert.Equal(Vector3.one * 1000, GameObject.Find("TouchSphere").transform.position);
		Host.Send("DragController", "fistAttack");
		Host.Send("DragController", "gravityAttack");
		Assert.True(Find<Animation>("Fist").isPlaying);
		Assert.Equal(Vector3.zero, Physics.gravity);
		DragController before = Find<DragController>("DragController");
		// Cancel reloads test. The old DragController then compares equal to null, because Unity's
		// overloaded == treats a destroyed object as null, which shows the scene was reloaded
		// rather than kept.
		Host.PressButton("Cancel");
		Host.Step();
		Assert.Equal("test", Application.loadedLevelName);
		Assert.True(before == null);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void InspectorToolsRunTheirTickedPass()
	{
		// No Step here: House is made unlocked and available in multiplayer before the scene's
		// first frame, so the matchmaking tool can list it during the 5.5 s run.
		Host.LoadScene("test");
		LevelData house = Levels.Instance.getLevelData(Scenes.House);
		house.multiplayerParams.availableInMultiplayer = house.levelPrefs.unlocked = true;
		// Console output for the whole 5.5 s is captured, and the Contains checks below search it
		// as one string.
		string log = Logged(() => Host.Run(5.5f));
		TestMatchmaking matchmaking = Find<TestMatchmaking>("TestMatchmaking");
		Assert.Contains(Scenes.House, matchmaking.availableLeels);
		Assert.Contains(matchmaking.randomLevel, matchmaking.availableLeels);
		TestPrefsSetter setter = Find<TestPrefsSetter>("TestPrefsSetter");
		Assert.True(PrefsKeysMultiplayer.getIsHacker() && MatchmakingConfigData.tier1enabled);
		// The setter's tier must equal what PlayerTierManager computes from the setter's own
		// charPower.
		Assert.Equal(PlayerTierManager.getTierForPlayer(setter.charPower), setter.tier);
		Assert.Contains("NetworkProp", log);
		Assert.NotNull(GameObject.Find("TestLabel").GetComponent<LocalizationFontChange>());
		Assert.Contains("sentCrap() 1", log);
		Assert.Contains("myDelegate() VALUE : 99", log);
		Assert.Contains("myDelegateMoreArguments() VALUE :  liczba = 99", log);
		// Reported is a collection of lines, so this needs the whole event line to match exactly,
		// not just a substring.
		Assert.Contains("CustomEvent gameOver potions=5 coins=100 activeWeapon=Weapon_102", UnityAnalytics.Reported);

		Host.Send("TestAddPhotonView", "addPhotonView");
		Assert.NotNull(GameObject.Find("Vase").GetComponent<PhotonView>());
		Assert.Null(GameObject.Find("Glass").GetComponent<PhotonView>());
		// Plate must carry exactly one Points component, and that one must be a PointsOnCollision.
		Assert.IsType<PointsOnCollision>(Assert.Single(GameObject.Find("Plate").GetComponents<Points>()));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void HelpersFaceOrScaleWithTheThirdPersonCamera()
	{
		LoadTest();
		// 1.2 s lets the camera and the facing helpers settle before directions are compared
		// within 0.001.
		Host.Run(1.2f);
		Vector3 cam = GameObject.Find("3rdPersonCamera").transform.position;
		// -cam.normalized is the direction from the camera toward the world origin.
		Assert.True((-cam.normalized - GameObject.Find("Billboard").transform.forward).magnitude < 0.001f);
		Transform upright = GameObject.Find("UprightBillboard").transform;
		// UprightBillboard turns only about the vertical axis: its forward has no y part and lies
		// along (-5, 0, -10) normalized.
		Assert.Equal(0f, upright.forward.y, 3);
		Assert.True((new Vector3(-5, 0, -10).normalized - upright.forward).magnitude < 0.001f);
		Assert.Equal(0.2f, GameObject.Find("FarLabel").transform.localScale.x, 3);
		Transform watcher = GameObject.Find("Watcher").transform;
		// Watcher's forward points from the watcher toward the camera.
		Assert.True(((cam - watcher.position).normalized - watcher.forward).magnitude < 0.001f);
	}

	[Fact]
	public void PhysicsHelpersPushSwitchAndSlowTime()
	{
		LoadTest();
		Rigidbody crate = Find<Rigidbody>("Crate");
		// OnTriggerStay is sent straight to Repulsor with the crate's collider, and one call sets
		// the crate's velocity to 3 along z.
		GameObject.Find("Repulsor").SendMessage("OnTriggerStay", crate.GetComponent<Collider>());
		Assert.Equal(new Vector3(0, 0, 3), crate.velocity);
		Host.Send("RigidbodySwitch", "changeRigidbodyProperties");
		Assert.Equal(RigidbodyConstraints.FreezeRotation, crate.constraints);
		Assert.True(crate.velocity.y > 0);

		Host.Send("Ragdoll", "switchToRagdollMode");
		Assert.False(Find<Rigidbody>("Spine").isKinematic || Find<Animation>("Ragdoll").enabled);
		Assert.True(Find<Collider>("Head").enabled);
		Host.Send("Ragdoll", "switchToNormalMode");
		// The checks follow one Step, so components removed when the ragdoll returns to normal are
		// gone by then.
		Host.Step();
		Assert.Null(GameObject.Find("Spine").GetComponent<Rigidbody>());
		Assert.Null(GameObject.Find("Spine").GetComponent<CharacterJoint>());
		Assert.True(Find<Animation>("Ragdoll").enabled && !Find<Collider>("Head").enabled);

		// OnTriggerEnter is sent with no argument. A second later the collectible is gone and time
		// runs at a scale of 0.1.
		GameObject.Find("Collectible").SendMessage("OnTriggerEnter");
		Host.Run(1f);
		Assert.Null(GameObject.Find("Collectible"));
		Assert.Equal(0.1f, Time.timeScale, 3);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void MaterialHelpersSwapByQualityAndTurn()
	{
		LoadTest();
		// The lamp's second material reads BulbLit until RevertAll puts Bulb back.
		Assert.Equal("BulbLit", Find<Renderer>("Lamp").materials[1].name);
		Find<SwapShaderController>("ShaderSwapper").RevertAll();
		Assert.Equal("Bulb", Find<Renderer>("Lamp").materials[1].name);
		// swapMaterial is sent twice; afterwards Body0 holds Cook and Body1 holds Farmer.
		Host.Send("NPC", "swapMaterial");
		Host.Send("NPC", "swapMaterial");
		Assert.Equal("Cook", Find<Renderer>("Body0").sharedMaterial.name);
		Assert.Equal("Farmer", Find<Renderer>("Body1").sharedMaterial.name);
		Assert.Equal("PlatformMobile", Find<Renderer>("Platform").sharedMaterial.name);
		Host.Send("ChangeRenderer", "changeRenderers");
		Assert.False(Find<Renderer>("ChangeRenderer").enabled);
		Assert.Equal("Broken", Find<Renderer>("ChangeRenderer").sharedMaterial.name);
		Assert.Equal(20f, Find<Projector>("BlobShadow").orthographicSize);
		Assert.Null(GameObject.Find("LowQuality"));
		Assert.True(GameObject.Find("HighQuality").activeSelf && Find<Animation>("QualityMeshes").isPlaying);
		Camera cam = Find<Camera>("Main Camera");
		Assert.Equal(60f, cam.farClipPlane);
		// layerCullDistances is indexed by layer, so objects on Scenes.PropLayer cull at 15 while
		// the far plane is 60.
		Assert.Equal(15f, cam.layerCullDistances[Scenes.PropLayer]);

		Assert.Null(GameObject.Find("VillagerLowPoly"));
		Transform highPoly = GameObject.Find("Villager").transform.GetChild(0);
		Assert.Equal("Villager", highPoly.GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterial.name);
		// The villager runs on its high-poly child: its NPC_AI animates through that child's
		// Animation.
		Assert.Same(highPoly.GetComponent<Animation>(), Find<NPC_AI>("Villager").animation_);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SoundsReportsAndSpawnersInTheTestBed()
	{
		// With sound at 0 and music at 0.8, DJ gets no AudioSource while Music still plays. The
		// next test sets sound to 1, and DJ plays.
		GameState.MultiplayerMode = false;
		PrefsKeysMain.setMusicVolume(0.8f);
		PrefsKeysMain.setSoundVolume(0f);
		LoadTest();
		Host.Run(1.1f);
		Collider crate = Find<Collider>("Crate");
		// Collisions are sent by hand with a Collision built in code; the Chunk hit adds a
		// relative velocity of one on each axis.
		GameObject.Find("Human").SendMessage("OnCollisionEnter", new Collision { collider = crate });
		GameObject.Find("Chunk").SendMessage("OnCollisionEnter", new Collision { collider = crate, relativeVelocity = Vector3.one });
		Host.Send("PlaySoundOnTouch", "playSpecificSound");
		// Assert.Equal compares sequences element by element, so playedSFX must hold exactly these
		// three clips in this order.
		Assert.Equal(new[] { "ouch", "glass1", "ouch" }, SoundManager.Instance.playedSFX);
		Assert.Null(GameObject.Find("DJ").GetComponent<AudioSource>());
		Assert.True(Find<AudioSource>("Music").isPlaying);
		Assert.Equal(1, PrefsKeysAnalytics.getEventsReported("OpenShed0"));
		Assert.NotNull(GameObject.Find("GameAnalytics(Clone)"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void DjPlaysItsSetWhileSoundIsOn()
	{
		PrefsKeysMain.setMusicVolume(0.8f);
		PrefsKeysMain.setSoundVolume(1f);
		LoadTest();
		AudioSource dj = Find<AudioSource>("DJ");
		Assert.True(dj.isPlaying && dj.clip.name == "dj set");
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void GuiTestControlsKeepTheirPrefsAndFollowTheGamepad()
	{
		GameState.MultiplayerMode = false;
		PlayerPrefs.SetString("INAPP3", "gems pack");
		Host.LoadScene("TestSplash");
		// TestSplash moves on to GUI test within 3.1 s, and one more second lets the menu fill its
		// labels.
		Host.Run(3.1f);
		Assert.Equal("GUI test", Application.loadedLevelName);
		Host.Run(1.1f);
		Assert.Equal("gems pack", Find<UILabel>("InApp3").text);
		Assert.Equal(Localization.Get("connecting"), Find<UILabel>("ConnectionLabel").text);
		Assert.Equal(Localization.Get("singleplayer"), Find<UILabel>("GameModeLabel").text);
		Assert.Null(GameObject.Find("EveryplayButton"));
		Assert.Equal(140f, Find<EasyJoystick>("Joystick").ZoneRadius);
		Assert.Equal("Crown", GameObject.Find("HatStand").transform.GetChild(0).name);
		Assert.Equal("Days in row: " + DailyBonusController.DaysInRow, Find<UILabel>("BonusDays").text);

		// A clean name keeps its case; one with a swear word comes back corrected and lowercased.
		Host.Send("Nickname", "type", "Tom");
		// The Step after typing lets the nickname be saved to GUITestNickname before it is read.
		Host.Step();
		Assert.Equal("Tom", PlayerPrefs.GetString("GUITestNickname"));
		Host.Send("Nickname", "type", "BigDickDan");
		Host.Send("SoundToggle", "OnClick");
		Host.Send("FreerunToggle", "OnClick");
		Host.Step();
		Assert.Equal("bignosweardan", PlayerPrefs.GetString("GUITestNickname"));
		Assert.Equal(0, PlayerPrefs.GetInt("GUITestSound"));
		// The freerun toggle leaves PrivateButton switched on and not clickable.
		Assert.True(Find<UIToggle>("PrivateButton").value && !Find<UIButton>("PrivateButton").isEnabled);

		Host.Send("Page3", "OnClick");
		// Page3 stores index 2, so pages count from 0.
		Assert.Equal(2, PlayerPrefs.GetInt("GUITestLevelPage"));
		Host.Send("Gamepad", "ButtonRBDown");
		Assert.Equal(1, PlayerPrefs.GetInt("GUITestLevelPage"));
		Host.Send("Gamepad", "ButtonLBDown");
		Assert.Equal(0, PlayerPrefs.GetInt("GUITestLevelPage"));
		Find<LevelRequiredPopup>("LevelRequiredPopup").showPopup("Finish House 1 first", Scenes.House);
		Assert.Equal("Finish House 1 first", Find<UILabel>("LevelRequiredText").text);
		// Button2 closes the popup within a second.
		Host.Send("Gamepad", "Button2Down");
		Host.Run(1f);
		Assert.Null(GameObject.Find("LevelRequiredPopup"));

		// StartExample's OnGUI button shows an ad, once a player has played long enough for one.
		PrefsKeysMain.setTotalTimePlayed(60f);
		PrefsKeysMain.setLevelsLoaded(1);
		// The run lasts one second past AdSettings.threshold_start_next_video_android. The count
		// is read just before the click, so only the click's ad is counted.
		Host.Run(AdSettings.threshold_start_next_video_android + 1f);
		int shown = UnityEngine.Advertisements.Advertisement.ShownCount;
		Host.ClickGuiButton("show ad");
		Host.Step();
		Assert.Equal(shown + 1, UnityEngine.Advertisements.Advertisement.ShownCount);
		Host.Send("Gamepad", "Button4Down");
		Host.Step();
		// Button4 leaves the GUI test for the main menu after one step.
		Assert.Equal(SceneManager.mainMenu, Application.loadedLevelName);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ADownloadedBundleRetexturesItsMaterialsAndUiTextures()
	{
		string folder = Path.Combine(Application.persistentDataPath, "bundles");
		Directory.CreateDirectory(folder);
		// The bundle is a one-byte file in the run's data folder, and bundleUrl points at that
		// folder as a file URI with a trailing slash.
		File.WriteAllBytes(Path.Combine(folder, "FirstBundle.assetBundle"), new byte[] { 1 });
		// The material is loaded before the download, so the test holds the Material object that
		// the bundle retextures.
		Material menu = (Material)Resources.Load(MaterialChangerFromResources.getPathToMaterial("FirstBundle", "MainMenuCatCustomization"));
		BundleDownloader bundles = BundleDownloader.Instance;
		bundles.bundleUrl = new Uri(folder + "/").AbsoluteUri;
		bundles.StartCoroutine(bundles.downloadSingleBundle("FirstBundle", 5, true));
		// BundleLoaded runs frames until the bundle is reported as downloaded, giving up after 200
		// tries of 10 ms each.
		Assert.True(BundleLoaded("FirstBundle"));
		Assert.Equal("menu_customisation_background", menu.mainTexture.name);
		Host.LoadScene("GUI test");
		// The GUI test scene's Background picks up the same texture once the bundle is in.
		Assert.Equal("menu_customisation_background", Find<UITexture>("Background").mainTexture.name);
	}

	[Fact]
	public void TestLevelMarksItsLevelActiveThenLoadsIt()
	{
		Host.LoadScene("TestLevel");
		// Loading TestLevel marks House active at once, with no loading panel and hat 0 selected.
		// Within 3.1 s it loads House.
		Assert.True(Levels.Instance.isLevelActive);
		Assert.Equal(Levels.Instance.getLevelIndex(Scenes.House), Levels.Instance.activeLevelIndex);
		Assert.Null(GameObject.Find("LoadingPanel"));
		Assert.Equal(0, PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Hat));
		Host.Run(3.1f);
		Assert.Equal("House", Application.loadedLevelName);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ClearDataWipesThePrefs()
	{
		PrefsKeysMain.setGold(500);
		Host.LoadScene("ClearData");
		Host.Step();
		// ClearData wipes the prefs on its first step, so the 500 gold set before reads back as 0.
		Assert.Equal(0, PrefsKeysMain.getGold(0));
	}

	[Fact]
	public void AnUpdatePast1600MovesOldCharacterUnlocks()
	{
		PrefsKeys.setLevelKeyInt(Scenes.House, PrefsKeys.LevelKey.TimesPlayed, 2);
		PrefsKeysAnalytics.SetGameflowReportingEnabled(true, true);
		PrefsKeysMain.setLastVersion(1000);
		PrefsKeysMain.setCurrentVersion(1100);
		PrefsKeys.saveStuffKey(PrefsKeys.StuffType.Character, 8, PrefsKeys.StuffKey.Unlocked, true);
		PrefsKeys.saveStuffKey(PrefsKeys.StuffType.Character, 12, PrefsKeys.StuffKey.Unlocked, true);
		Host.LoadScene(SceneManager.secondSplashScreen);
		// currentVersion is set after loading but before the first Step, so the initializer's
		// first frame runs with 1700.
		UnityEngine.Object.FindObjectOfType<MainPrefsInitializer>().currentVersion = 1700;
		Host.Step();
		// After one step, character 8, unlocked before, ends locked. Characters 13 and 21, not set
		// here, end unlocked, and 12 keeps its unlock.
		Assert.False(PrefsKeys.getStuffParams(PrefsKeys.StuffType.Character, 8).unlocked);
		Assert.True(PrefsKeys.getStuffParams(PrefsKeys.StuffType.Character, 13).unlocked);
		Assert.True(PrefsKeys.getStuffParams(PrefsKeys.StuffType.Character, 12).unlocked);
		Assert.True(PrefsKeys.getStuffParams(PrefsKeys.StuffType.Character, 21).unlocked);
		// An update from before 1120 reports the launches of the levels played so far, as game flow.
		Assert.Contains(UnityAnalytics.Reported, line => line.StartsWith("CustomEvent LevelGameflow level=" + Scenes.House.makeString() + " flowType=launched"));
	}
}
