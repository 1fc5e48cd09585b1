/*
 * Builds the developer scenes in code. RegisterMisc gives Host one builder per scene name. Each
 * builder makes objects with MiscObject, adds game components and fills their fields so that
 * components hold each other directly. PropLayer is shared state: the drag, culling, repulse and
 * sound masks and the crate's layer all come from it. BuildTest also writes into
 * SoundManager.Instance and Host's prefab registry. Some steps rely on order, such as the
 * collectible finding TimeController by name after it has been created.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The developer's scenes, which the game's own scripts name or imply: "test" (DragController's test bed,
/// which it reloads on Cancel: the inspector tools, physics, look-at, material and sound helpers),
/// "TestSplash" (SplashScreenLoader, which goes on to "GUI test"), "GUI test" (the in-app labels, the
/// prefs-backed controls, the gamepad bindings and small GUI helpers), "TestLevel" (testLevelData and
/// testLoading: a level started from its own scene) and "ClearData" (PrefsDeleter, CacheClearer).
/// The inspector tools' ticks (check, calculate, change) are set as the developer ticks them.
/// Commands: send DragController fistAttack|armagedonAttack|gravityAttack, send TestAddPhotonView
/// addPhotonView, send Ragdoll switchToRagdollMode|switchToNormalMode, send NPC swapMaterial, send
/// TimeController slowMoFreezeTime, send Nickname type &lt;name&gt;, send Gamepad Button2Down|Button4Down|
/// ButtonLBDown|ButtonRBDown, send &lt;Page1..3|SoundToggle|FreerunToggle&gt; OnClick.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// Layer 8 gives the mask 1 &lt;&lt; 8 = 256. DragController, the quality culling list,
	/// RepulseObjects and HumanSoundOnCollision all take that mask, and the Crate is the one object
	/// moved onto the layer.
	/// </summary>
	public const int PropLayer = 8;

	/// <summary>
	/// Registration only pairs each scene name with a delegate, so no GameObject is created while
	/// registering. Objects appear only when a builder or lambda is invoked.
	/// </summary>
	static partial void RegisterMisc()
	{
		Host.RegisterScene("test", BuildTest);
		// TestSplash and ClearData are the only scenes whose builders skip MiscCatalogues; each
		// gets just its own objects.
		Host.RegisterScene("TestSplash", () => new GameObject("SplashScreenLoader").AddComponent<SplashScreenLoader>());
		Host.RegisterScene("GUI test", BuildGuiTest);
		Host.RegisterScene("TestLevel", BuildTestLevel);
		Host.RegisterScene("ClearData", () =>
		{
			new GameObject("PrefsDeleter").AddComponent<PrefsDeleter>();
			new GameObject("CacheClearer").AddComponent<CacheClearer>();
		});
	}

	/// <summary>The kept catalogues a developer scene reads: levels, a playable character and a hat (as a level has them).</summary>
	static void MiscCatalogues()
	{
		// Every named builder calls this first, before adding any component that reads the
		// catalogues.
		EnsureKeptObjects();
	}

	/// <summary>
	/// The world position is set before parenting. Assigning transform.parent keeps the world
	/// position, so a child stays where it was put. For example, Body0 made at the NPC's (6, 0, 0)
	/// ends up with a local position of (0, 0, 0).
	/// </summary>
	static GameObject MiscObject(string name, Vector3 position, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	static Material MiscMaterial(string name)
	{
		// Each call makes a fresh Material from the Diffuse shader, and only the name tells them
		// apart. For example, Bulb and BulbLit on the lamp differ only by name.
		return new Material(Shader.Find("Diffuse")) { name = name };
	}

	static void BuildTest()
	{
		MiscCatalogues();
		// The flag is set as GameState is created, so it is already true when every later
		// component in this builder is added.
		new GameObject("GameState").AddComponent<GameState>().initializedScene = true;
		QualityController quality = new GameObject("QualityController").AddComponent<QualityController>();
		quality.androidSettings = new List<QualityLevelParams>();
		// One Android entry is added for each quality level the project defines, so indexing by
		// the current level stays in range. With six quality names, six identical entries are
		// added, each with a single culling distance of 15.
		for (int i = 0; i < QualitySettings.names.Length; i++)
			quality.androidSettings.Add(new QualityLevelParams { useCubemap = false, fogEnabled = false, cameraDistance = 60f, cullingDistances = new List<float> { 15f } });
		quality.qualityCullingMasks = new List<LayerMask> { 1 << PropLayer };

		// Dragging: the camera, the touch sphere and the attacks' animations.
		GameObject cam = MiscObject("Main Camera", new Vector3(0, 5, -10));
		// The tag lets Camera.main find this camera. DragController also gets the Camera directly.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraCullingQuality>();
		GameObject sphere = MiscObject("TouchSphere", Vector3.zero);
		sphere.AddComponent<SphereCollider>();
		sphere.AddComponent<Rigidbody>();
		// dragLayer limits dragging to layer 8, which here holds only the Crate.
		DragController drag = MiscObject("DragController", Vector3.zero).AddComponent<DragController>();
		drag.mainCamera = cam.GetComponent<Camera>();
		drag.TouchSphere = sphere.transform;
		drag.dragLayer = 1 << PropLayer;
		drag.FistAnimation = MiscObject("Fist", Vector3.zero).AddComponent<Animation>();
		// The clips are empty; each exists only to carry a name, punch or meteors.
		drag.FistAnimation.clip = new AnimationClip { name = "punch" };
		drag.ArmagedonAnimation = MiscObject("Armagedon", Vector3.zero).AddComponent<Animation>();
		drag.ArmagedonAnimation.clip = new AnimationClip { name = "meteors" };

		GameObject delegates = MiscObject("TestDelegate", Vector3.zero);
		// Both components sit on one object, and the sender holds the receiver through a field.
		delegates.AddComponent<TestDelegate>().receiver = delegates.AddComponent<TestDelegateReceiver>();

		// The inspector tools, ticked.
		MiscObject("TestMatchmaking", Vector3.zero).AddComponent<TestMatchmaking>().check = true;
		MiscObject("TestPrefsSetter", Vector3.zero).AddComponent<TestPrefsSetter>().calculate = true;
		MiscObject("LocalizationLabelModifier", Vector3.zero).AddComponent<LocalizationLabelModifier>().change = true;
		MiscObject("TestLabel", Vector3.zero).AddComponent<UILabel>();
		photonViewSearcher searcher = MiscObject("photonViewSearcher", Vector3.zero).AddComponent<photonViewSearcher>();
		searcher.change = true;
		// NetworkProp's view is given the same ID, 7, so the searcher has an object in the scene
		// to match.
		searcher.idToLookFor = 7;
		GameObject networked = MiscObject("NetworkProp", Vector3.zero);
		networked.AddComponent<PhotonView>().viewID = 7;
		networked.AddComponent<Rigidbody>();
		networked.AddComponent<NetworkPlayerController>();
		MiscObject("TestAddPhotonView", Vector3.zero).AddComponent<TestAddPhotonView>();
		MiscObject("Vase", new Vector3(2, 0, 0)).AddComponent<Points>();
		GameObject plate = MiscObject("Plate", new Vector3(3, 0, 0));
		plate.AddComponent<PhotonView>();
		plate.AddComponent<Points>();
		plate.AddComponent<PointsOnCollision>();
		GameObject glass = MiscObject("Glass", new Vector3(4, 0, 0));
		glass.AddComponent<Points>();
		glass.AddComponent<FractureReplace>();
		MiscObject("UnityAnalyticsTest", Vector3.zero).AddComponent<UnityAnalyticsTest>();
		GameObject tools = MiscObject("DevTools", Vector3.zero);
		tools.AddComponent<TestPrefsBrowser>();
		tools.AddComponent<testChooseLevel>();
		// toggleActive points at DevTools itself, the object that carries every tool added on the
		// surrounding lines.
		tools.AddComponent<testInitializer>().toggleActive = tools;
		tools.AddComponent<CloudSaveExample>();
		tools.AddComponent<LowercaseTEst>();
		tools.AddComponent<LoadStaticTextures>();
		tools.AddComponent<MultiplayerBackendTest>();
		tools.AddComponent<BundleDownloadInitializer>();
		tools.AddComponent<ListSerialized>();
		tools.AddComponent<QualityIOSSettings>();
		tools.AddComponent<NetworkHitConfig>();
		tools.AddComponent<MaterialChangersForScene>();

		// What turns to face the third-person camera or grows with distance from it.
		GameObject thirdPerson = MiscObject("3rdPersonCamera", new Vector3(0, 2, -10));
		MiscObject("Billboard", Vector3.zero).AddComponent<LookAtCamera>();
		MiscObject("UprightBillboard", new Vector3(5, 0, 0)).AddComponent<LookAtCameraAdvanced>();
		GameObject far = MiscObject("FarLabel", new Vector3(0, 2, 25));
		// FarLabel starts at scale 0.1 on each axis and 25 units down z, far from the third-person
		// camera object at z = -10.
		far.transform.localScale = Vector3.one * 0.1f;
		far.AddComponent<ScaleWithDistance>();
		// The target is a bare transform at (0, 2, -10); that object has no Camera component.
		MiscObject("Watcher", new Vector3(0, 0, 5)).AddComponent<simpleLookat>().target = thirdPerson.transform;

		// Physics: a crate on the prop layer, the repulsing trigger, a ragdoll, a rigidbody switch.
		GameObject crate = MiscObject("Crate", new Vector3(0, 0, 2));
		// Putting the crate on layer 8 is what brings it inside the drag, repulse and culling
		// masks.
		crate.layer = PropLayer;
		crate.AddComponent<Rigidbody>();
		crate.AddComponent<BoxCollider>();
		// The repulsor shares the crate's position (0, 0, 2), so its trigger overlaps the crate
		// from the first frame.
		GameObject repulsor = MiscObject("Repulsor", new Vector3(0, 0, 2));
		repulsor.AddComponent<BoxCollider>().isTrigger = true;
		RepulseObjects repulse = repulsor.AddComponent<RepulseObjects>();
		// The chained assignment sets both flags to true.
		repulse.activeOnStart = repulse.shouldAddVelocity = true;
		repulse.velocityValueToSet = 3f;
		repulse.affectedLayersMask = 1 << PropLayer;
		GameObject ragdoll = MiscObject("Ragdoll", new Vector3(-3, 0, 0));
		ragdoll.AddComponent<Animation>();
		RagdollController rag = ragdoll.AddComponent<RagdollController>();
		// These are parallel arrays: index 0 is Spine and index 1 is Head, and each index pairs a
		// part's rigidbody with its collider.
		rag.bodyPartsRigidbodies = new Rigidbody[2];
		rag.bodyPartsCollider = new Collider[2];
		for (int i = 0; i < 2; i++)
		{
			// Spine sits at (-3, 0, 0) and Head at (-3, 1, 0), both children of Ragdoll.
			GameObject part = MiscObject(i == 0 ? "Spine" : "Head", new Vector3(-3, i, 0), ragdoll);
			rag.bodyPartsRigidbodies[i] = part.AddComponent<Rigidbody>();
			// Kinematic with gravity off, and with colliders disabled below, the parts neither
			// fall nor collide while the ragdoll is animated.
			rag.bodyPartsRigidbodies[i].isKinematic = true;
			rag.bodyPartsRigidbodies[i].useGravity = false;
			rag.bodyPartsCollider[i] = part.AddComponent<BoxCollider>();
			rag.bodyPartsCollider[i].enabled = false;
			part.AddComponent<CharacterJoint>();
		}
		ChangeRigidbodyPropertiesExtended switcher = MiscObject("RigidbodySwitch", Vector3.zero).AddComponent<ChangeRigidbodyPropertiesExtended>();
		// The list holds only the crate's rigidbody, the same body that the repulsor's layer mask
		// covers.
		switcher.rigidbodies = new List<Rigidbody> { crate.GetComponent<Rigidbody>() };
		switcher.useGravity = switcher.addForce = true;
		switcher.constraints = RigidbodyConstraints.FreezeRotation;
		// The force is 5 units straight up, and rotation is frozen on all axes.
		switcher.forceVector = new Vector3(0, 5, 0);
		MiscObject("TimeController", Vector3.zero).AddComponent<TimeController>();
		Collectibles pickup = MiscObject("Collectible", new Vector3(1, 0, 1)).AddComponent<Collectibles>();
		pickup.gameObject.AddComponent<SphereCollider>().isTrigger = true;
		pickup.customMethod = true;
		pickup.target = GameObject.Find("TimeController");
		pickup.functionName = "slowMoFreezeTime";

		// Materials and renderers.
		GameObject npc = MiscObject("NPC", new Vector3(6, 0, 0));
		// Three male materials are given, named Farmer, Postman and Cook.
		npc.AddComponent<SwapNPCMaterial>().maleMaterials = new List<Material> { MiscMaterial("Farmer"), MiscMaterial("Postman"), MiscMaterial("Cook") };
		MiscObject("Body0", npc.transform.position, npc).AddComponent<SkinnedMeshRenderer>();
		MiscObject("Body1", npc.transform.position, npc).AddComponent<SkinnedMeshRenderer>();
		GameObject lamp = MiscObject("Lamp", new Vector3(0, 3, 0));
		lamp.AddComponent<MeshRenderer>().materials = new[] { MiscMaterial("Metal"), MiscMaterial("Bulb") };
		SwapShader swap = lamp.AddComponent<SwapShader>();
		// materialToSwap = 1 picks the lamp's second slot, Bulb, and leaves Metal at index 0.
		// BulbLit is the material that goes into that slot.
		swap.rendererMappings = new List<SwapShader.RendererMapping> { new SwapShader.RendererMapping { targetRenderer = lamp.GetComponent<Renderer>(), newMaterial = MiscMaterial("BulbLit"), materialToSwap = 1 } };
		SwapShaderController swapper = MiscObject("ShaderSwapper", Vector3.zero).AddComponent<SwapShaderController>();
		swapper.autoSwap = true;
		swapper.swapShaders = new List<SwapShader> { swap };
		Host.RegisterPrefab("Materials/PlatformMobile", MiscMaterial("PlatformMobile"));
		GameObject platform = MiscObject("Platform", Vector3.zero);
		platform.AddComponent<MeshRenderer>().material = MiscMaterial("Platform");
		platform.AddComponent<PlatformMaterialLoader>().materialName = "Materials/PlatformMobile";
		GameObject hidden = MiscObject("ChangeRenderer", Vector3.zero);
		hidden.AddComponent<MeshRenderer>();
		ChangeRendererProperties change = hidden.AddComponent<ChangeRendererProperties>();
		// This disables the ChangeRendererProperties behaviour itself, not the MeshRenderer on the
		// same object.
		change.enabled = false;
		change.newMaterial = MiscMaterial("Broken");
		GameObject caster = MiscObject("ShadowCaster", Vector3.zero);
		caster.transform.localScale = new Vector3(1, 2, 1);
		// As a child of the caster, the shadow inherits the caster's (1, 2, 1) scale.
		GameObject shadow = MiscObject("BlobShadow", Vector3.zero, caster);
		shadow.AddComponent<Projector>();
		shadow.AddComponent<BlobShadowQuality>();
		GameObject meshes = MiscObject("QualityMeshes", new Vector3(8, 0, 0));
		meshes.AddComponent<Animation>().clip = new AnimationClip { name = "idle" };
		QualityMeshReplacer replacer = meshes.AddComponent<QualityMeshReplacer>();
		replacer.minimumQualityToReplace = 1;
		replacer.lqMesh = MiscObject("LowQuality", Vector3.zero, meshes).AddComponent<SkinnedMeshRenderer>();
		replacer.hqMesh = MiscObject("HighQuality", Vector3.zero, meshes).AddComponent<SkinnedMeshRenderer>();
		// Only the low-quality child starts active; the high-quality renderer begins hidden.
		replacer.hqMesh.gameObject.SetActive(false);
		// This is a registered prefab, not a scene object. The villager's Replacer gets it as the
		// high-poly object.
		GameObject highPoly = Host.NewPrefab("VillagerHighPoly");
		highPoly.AddComponent<Animation>();
		MiscObject("Skin", Vector3.zero, highPoly).AddComponent<SkinnedMeshRenderer>();
		GameObject villager = MiscObject("Villager", new Vector3(10, 0, 0));
		villager.AddComponent<Animation>();
		villager.AddComponent<Rigidbody>().isKinematic = true;
		NPC_AI ai = villager.AddComponent<NPC_AI>();
		// The stats the inspector holds for an NPC standing in its Normal state.
		ai.chasingStats = new ChasingStatsSerializable();
		ai.attackStats = new AttackStatsSerializable();
		ai.deadStats = new DeadStatsSerializable();
		ai.followStats = new FollowStatsSerializable();
		ai.freeroamStats = new FreeroamStatsSerializable();
		ai.idleStats = new IdleStatsSerializable();
		ai.normalStats = new NormalStatsSerializable();
		ai.randomrunStats = new RandomrunStatsSerializable();
		ai.runningStats = new RunningStatsSerializable();
		ai.tweenStats = new TweenStatsSerializable();
		ai.raycastData = new RaycastDataSerializable();
		// The low-poly child sits at the villager's position. Both objToReplace and rend below
		// point at this same child.
		GameObject lowPoly = MiscObject("VillagerLowPoly", villager.transform.position, villager);
		lowPoly.AddComponent<SkinnedMeshRenderer>().materials = new[] { MiscMaterial("Villager") };
		Replacer villagerReplacer = villager.AddComponent<Replacer>();
		villagerReplacer.highPolyObject = highPoly;
		villagerReplacer.objToReplace = lowPoly;
		villagerReplacer.rend = lowPoly.GetComponent<Renderer>();

		// Sounds: a person and a chunk hit by props, a touch that plays one, the DJ.
		AudioClip ouch = new AudioClip { name = "ouch" };
		// Writing into the shared SoundManager means the ouch clip and the Glass group outlive
		// this builder's locals, and the name lookups further down depend on them.
		SoundManager sounds = SoundManager.Instance;
		sounds.storedSFXs.Add(ouch);
		sounds.sfxGroups["Glass"] = new List<AudioClip> { new AudioClip { name = "glass1" } };
		HumanSoundOnCollision human = MiscObject("Human", new Vector3(0, 0, 3)).AddComponent<HumanSoundOnCollision>();
		human.audioClips = new List<AudioClip> { ouch };
		human.soundLayer = 1 << PropLayer;
		// The chunk plays the Glass material type, the same key as the group added above.
		MiscObject("Chunk", new Vector3(1, 0, 3)).AddComponent<ChunkSoundOnCollision>().soundOnCollision = Points.materialType.Glass;
		PlaySoundOnTouch touch = MiscObject("PlaySoundOnTouch", Vector3.zero).AddComponent<PlaySoundOnTouch>();
		// Both strings must match what was stored above: the "Glass" group key and the "ouch"
		// clip's name.
		touch.soundGroup = "Glass";
		touch.soundToPlay = "ouch";
		GameObject music = MiscObject("Music", Vector3.zero);
		AudioSource song = music.AddComponent<AudioSource>();
		song.clip = new AudioClip { name = "song" };
		song.loop = true;
		GameObject dj = MiscObject("DJ", Vector3.zero);
		AudioSource djSet = dj.AddComponent<AudioSource>();
		djSet.clip = new AudioClip { name = "dj set" };
		djSet.loop = true;
		// The MusicPlayer goes on the Music object, not on DJ. The DJ controller therefore reaches
		// the looping song through it, while DJ's own source holds the dj set.
		dj.AddComponent<DJMusicController>().musicPlayer = music.AddComponent<MusicPlayer>();
		MiscObject("SpecialReporter", Vector3.zero).AddComponent<SpecialReporter>();
		GameObject analytics = Host.NewPrefab("GameAnalytics");
		analytics.AddComponent<GameAnalyticsSDK.GameAnalytics>();
		// The spawner holds the GameAnalytics prefab, not an instance of it.
		MiscObject("GameAnalyticsSpawner", Vector3.zero).AddComponent<GameAnalyticsSpawner>().obj = analytics;
	}

	static void BuildGuiTest()
	{
		MiscCatalogues();
		// Every widget below is parented under this UIRoot except Gamepad and
		// DailyBonusTestCounter, which are made as root objects.
		GameObject root = new GameObject("GUI test");
		root.AddComponent<UIRoot>();
		ExampleScene labels = MiscObject("ExampleScene", Vector3.zero, root).AddComponent<ExampleScene>();
		labels.label1 = MiscObject("InApp1", Vector3.zero, root).AddComponent<UILabel>();
		labels.label2 = MiscObject("InApp2", Vector3.zero, root).AddComponent<UILabel>();
		labels.label3 = MiscObject("InApp3", Vector3.zero, root).AddComponent<UILabel>();
		labels.label4 = MiscObject("InApp4", Vector3.zero, root).AddComponent<UILabel>();
		labels.label5 = MiscObject("InApp5", Vector3.zero, root).AddComponent<UILabel>();
		labels.label6 = MiscObject("InApp6", Vector3.zero, root).AddComponent<UILabel>();
		labels.label7 = MiscObject("InApp7", Vector3.zero, root).AddComponent<UILabel>();
		MiscObject("StartExample", Vector3.zero, root).AddComponent<StartExample>();
		MiscObject("AdvancedAds", Vector3.zero, root).AddComponent<AdvancedAds>();
		GameObject background = MiscObject("Background", Vector3.zero, root);
		background.AddComponent<UITexture>();
		UitextureReplacer retexture = background.AddComponent<UitextureReplacer>();
		// The replacement texture is named both by texture and by bundle, so both strings must
		// match the bundle's contents.
		retexture.texName = "menu_customisation_background";
		retexture.bundleName = "FirstBundle";

		GameObject nickname = MiscObject("Nickname", Vector3.zero, root);
		UIInput nicknameInput = nickname.AddComponent<UIInput>();
		nicknameInput.label = MiscObject("NicknameLabel", Vector3.zero, nickname).AddComponent<UILabel>();
		nickname.AddComponent<UIInputPrefs>().SaveAs = "GUITestNickname";
		// correctInput is passed as a delegate into the input's listener list, beside the prefs
		// component on the same object.
		nicknameInput.listeners.Add(nickname.AddComponent<FilterNameInput>().correctInput);

		GameObject sound = MiscObject("SoundToggle", Vector3.zero, root);
		UIToggle soundToggle = sound.AddComponent<UIToggle>();
		UITogglePrefs soundPrefs = sound.AddComponent<UITogglePrefs>();
		soundPrefs.SaveAs = "GUITestSound";
		soundPrefs.DefaultValue = true;
		// SavePrefs joins the toggle's listeners, so the prefs component is reached through the
		// toggle's own notification list.
		soundToggle.listeners.Add(soundPrefs.SavePrefs);

		// The level pages: a tap (or the gamepad's LB/RB) centres a page, then saves the centred page.
		GameObject list = MiscObject("LevelList", Vector3.zero, root);
		UICenterOnChild center = list.AddComponent<UICenterOnChild>();
		LevelSelectPrefs listPrefs = list.AddComponent<LevelSelectPrefs>();
		listPrefs.SaveAs = "GUITestLevelPage";
		List<UIButton> pages = new List<UIButton>();
		for (int i = 0; i < 3; i++)
		{
			GameObject page = MiscObject("Page" + (i + 1), Vector3.zero, list);
			page.AddComponent<BoxCollider>();
			pages.Add(page.AddComponent<UIButton>());
			// page is declared inside the loop body, so each lambda captures its own page rather
			// than the last one. Two MenuButtons are added in order: the first centres the list on
			// the page, the second saves.
			page.AddComponent<MenuButton>().click = () => center.CenterOn(page.transform);
			page.AddComponent<MenuButton>().click = listPrefs.SaveToPrefs;
		}

		// The gamepad: forward returns to the main menu, back closes the popup, LB/RB step the pages.
		WirelessControllerSimpleMenuBindings bindings = MiscObject("Gamepad", Vector3.zero).AddComponent<WirelessControllerSimpleMenuBindings>();
		// tabs is the same list instance as pages, holding the three UIButtons for Page1 to Page3.
		bindings.tabs = pages;
		GameObject back = MiscObject("ReturnButton", Vector3.zero, root);
		back.AddComponent<BoxCollider>();
		// Returner is added to the button itself, and its returnToMenu becomes the click.
		back.AddComponent<MenuButton>().click = back.AddComponent<Returner>().returnToMenu;
		GameObject popup = MiscObject("LevelRequiredPopup", Vector3.zero, root);
		popup.AddComponent<PanelAnimationInfo>();
		LevelRequiredPopup required = popup.AddComponent<LevelRequiredPopup>();
		required.mainText = MiscObject("LevelRequiredText", Vector3.zero, popup).AddComponent<UILabel>();
		GameObject close = MiscObject("ClosePopupButton", Vector3.zero, popup);
		close.AddComponent<BoxCollider>();
		close.AddComponent<MenuButton>().click = required.closePopup;
		WirelessControllerGUIGameplayButtons buttons = MiscObject("GamepadButtons", Vector3.zero, root).AddComponent<WirelessControllerGUIGameplayButtons>();
		// These UIButtons are added here, after the MenuButtons: forward is ReturnButton and
		// backward is ClosePopupButton.
		buttons.forwardButtons = new List<UIButton> { back.AddComponent<UIButton>() };
		buttons.backwardButtons = new List<UIButton> { close.AddComponent<UIButton>() };

		GameObject freerun = MiscObject("FreerunToggle", Vector3.zero, root);
		freerun.AddComponent<UIToggle>();
		GameObject privateGame = MiscObject("PrivateButton", Vector3.zero, root);
		privateGame.AddComponent<BoxCollider>();
		privateGame.AddComponent<UIToggle>();
		// The locker holds the UIButton on PrivateButton, a separate object that also carries its
		// own toggle.
		freerun.AddComponent<FreerunPrivateGameLocker>().privateButton = privateGame.AddComponent<UIButton>();

		GameObject mode = MiscObject("GameModeStatus", Vector3.zero, root);
		mode.AddComponent<UISprite>();
		MiscObject("GameModeLabel", Vector3.zero, mode).AddComponent<UILabel>();
		mode.AddComponent<GameModeStatus>();
		FakeConnectionStatus connecting = MiscObject("FakeConnectionStatus", Vector3.zero, root).AddComponent<FakeConnectionStatus>();
		connecting.connectionLabel = MiscObject("ConnectionLabel", Vector3.zero, connecting.gameObject).AddComponent<UILabel>();
		// Two status strings are given, for the label to show in turn.
		connecting.connectionStatusTexts = new[] { "connecting", "authenticating" };
		DailyBonusTestCounter counter = MiscObject("DailyBonusTestCounter", Vector3.zero).AddComponent<DailyBonusTestCounter>();
		counter.time = MiscObject("BonusTime", Vector3.zero, counter.gameObject).AddComponent<UILabel>();
		counter.daysInRow = MiscObject("BonusDays", Vector3.zero, counter.gameObject).AddComponent<UILabel>();
		// All three bonus labels are children of the counter object, which has no parent of its
		// own.
		counter.ready = MiscObject("BonusReady", Vector3.zero, counter.gameObject).AddComponent<UILabel>();
		MiscObject("EveryplayButton", Vector3.zero, root).AddComponent<SettingsEveryplayTurnOff>();
		GameObject joystick = MiscObject("Joystick", Vector3.zero, root);
		joystick.AddComponent<EasyJoystick>();
		joystick.AddComponent<JoyStickScale>();
		// The hat stand asks for the Hat stuff type from the catalogues ensured at the top of this
		// builder.
		MiscObject("HatStand", Vector3.zero, root).AddComponent<StuffCustomizationInitializer>().stuffType = PrefsKeys.StuffType.Hat;
	}

	/// <summary>A level's scene opened on its own: testLevelData marks House 0 active, testLoading then loads it.</summary>
	static void BuildTestLevel()
	{
		MiscCatalogues();
		// Opened on its own, a level plays single player, as no menu chose a mode.
		GameState.MultiplayerMode = false;
		testLevelData data = new GameObject("testLevelData").AddComponent<testLevelData>();
		data.useTestData = true;
		data.selectedHat = 0;
		data.thisLevelParams = House;
		// testLoading is created only after testLevelData's fields are filled.
		new GameObject("testLoading").AddComponent<testLoading>();
		// Nothing here keeps a reference to LoadingPanel; it is an empty object that carries only
		// its name.
		new GameObject("LoadingPanel");
	}
}
