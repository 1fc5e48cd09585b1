using System.Collections.Generic;
using UnityEngine;
using WellFired;

/// <summary>
/// A level's interactions, its NPCs, quests and a tip. The scratching post offers its interaction when
/// the cat comes to it; its cutscene walks the cat in, scratches, drips points and gold and walks
/// it out. The bulldog sleeps in its yard until the cat comes in (DogYard), then chases a cat that
/// comes near and knocks it away. Its quest: the cat bumping the dog makes it growl and, later, tip
/// that it eats meat; meat dropped in its bowl is eaten, the dog sleeps and the key it guarded can
/// be taken (an interaction). The sofa shows a tip when the cat reaches it. Also: the kitchen's brew
/// and its chefs, the mice under the table, the puppy, the balloon pump, the shed's key and the bed.
/// </summary>
public static partial class Scenes
{
	public const int FoodLayer = 16;
	public const int NpcLayer = 18;

	static partial void AddInteractionProps(GameObject level)
	{
		GiveCatsTheirInteractionParts();
		AddScratchPost(level.transform);
		AddBulldog(level.transform);
		AddKitchen(level.transform);
		AddMice(level.transform);
		AddPuppy(level.transform);
		AddBalloonPump(level.transform);
		AddShed(level.transform);
		AddBed(level.transform);
		AddFly(level.transform);
		AddAchievementInteractions(level.transform);

		Transform sofa = Point("SofaTip", new Vector3(-10, 0, -10), level.transform);
		sofa.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		TipInvoke tip = sofa.gameObject.AddComponent<TipInvoke>();
		tip.invokeOnStart = false;
		tip.closeTipWithOk = true;
		tip.textLocalizationKey = "the sofa is great for scratching";
		CustomTrigger trigger = sofa.gameObject.AddComponent<CustomTrigger>();
		trigger.triggerMask = 1 << PlayerLayer;
		trigger.callObject = sofa.gameObject;
		trigger.methodName = "invokeTip";
		// The sofa creaks as the cat steps on it.
		PlaySimpleSound creak = sofa.gameObject.AddComponent<PlaySimpleSound>();
		creak.playOnStart = false;
		creak.sound = Sound("sofa creak");
		trigger.playSound = true;
		trigger.simpleSoundToPlay = creak;
	}

	/// <summary>
	/// The cat's sounds and the handles the cutscenes place it by, where its prefab has none.
	/// </summary>
	static void GiveCatsTheirInteractionParts()
	{
		foreach (CharacterData cat in MainCharacters.Instance.characters)
		{
			CharacterAnimationSounds sounds = cat.characterPrefab.GetComponent<CharacterAnimationSounds>();
			if (sounds != null && sounds.crySound == null)
			{
				sounds.crySound = Sound("meow");
				sounds.scratchSound = sounds.scratchShortSound = Sound("scratching");
			}
			InteractionStats stats = cat.characterPrefab.GetComponent<InteractionStats>();
			if (stats != null && stats.interaractionScratchHandle == null)
			{
				stats.interaractionScratchHandle = stats.interaractionEatHandle = stats.climbCentralPoint = stats.interactionHandle;
			}
			InteractionAnimations animations = cat.characterPrefab.GetComponent<InteractionAnimations>();
			if (animations != null && string.IsNullOrEmpty(animations.sleep))
			{
				animations.sleep = "sleep";
			}
		}
	}

	/// <summary>
	/// The post's cutscene: the cat is placed facing the post and walked in, meows and scratches
	/// for 2 s while points and gold drip, a loose piece of bark falls, and it walks back out.
	/// </summary>
	static void AddScratchPost(Transform level)
	{
		Interaction post = MakeInteraction("ScratchPost", level, new Vector3(-10, 0, 10), InteractionController.InteractionType.scratch);
		post.rewardFirstTime = new RewardData { type = RewardData.RewardType.Money, gold = 20, gems = 2 };
		post.rewardNextTime = new RewardData { type = RewardData.RewardType.Money, gold = 5 };
		post.givePartialResourcesFirstTime = true;
		post.partialPoints = 50;
		post.pointsForCompletion = 100;
		post.startingText = "scratch the post";
		post.completedText = "post scratched";
		InteractionHub hub = post.gameObject.AddComponent<InteractionHub>();
		hub.interactionPositions = new List<Transform>
		{
			Point("ScratchPoint", new Vector3(-10, 0, 9.4f), post.transform),
			Point("ScratchEnd", new Vector3(-10, 0, 8), post.transform),
			Point("ScratchCameraEnd", new Vector3(-10, 1, 7), post.transform),
		};
		Transform bark = Point("Bark", new Vector3(-10, 1, 10), post.transform);
		bark.gameObject.AddComponent<CustomDestroy>();
		hub.eventReceivers = new List<EventReceiverData> { new EventReceiverData { receiver = bark.gameObject, method = "destroyObjects" } };

		GameObject sequence = post.sequence.gameObject;
		CorrectCatInteractionPoint correct = Event<CorrectCatInteractionPoint>(sequence, 0f, 0f);
		correct.hub = hub;
		correct.goToPointIndex = 0;
		correct.goFromPoint = post.transform;
		SetRotateToPoint face = Event<SetRotateToPoint>(sequence, 0.01f, 0f);
		face.hub = hub;
		face.pointToSetIndex = face.customHandlerIndex = 0;
		face.rotateTowards = post.transform;
		MatchObjectExtended walkIn = Event<MatchObjectExtended>(sequence, 0.02f, 0.5f);
		walkIn.AffectedObject = post.playerHandle.gameObject;
		walkIn.hub = hub;
		walkIn.matchObjectIndex = 0;
		Event<PlayMoveAnimation>(sequence, 0.02f, 0f).speed = 1f;
		Event<PlayCharacterSound>(sequence, 0.03f, 0f).soundType = InteractionAnimations.AnimationType.start;
		Event<PlayCatAnimation>(sequence, 0.6f, 2f).animationType = InteractionAnimations.AnimationType.scratch;
		Event<PlayCharacterSound>(sequence, 0.6f, 0f).soundType = InteractionAnimations.AnimationType.scratch;
		PlaySoundEffect creak = Event<PlaySoundEffect>(sequence, 0.6f, 2f);
		creak.sound = Sound("creak");
		creak.soundPosition = post.transform;
		Event<PartialResourcesAndProgress>(sequence, 0.6f, 2f).giveResources = true;
		CallCustomMethod dropBark = Event<CallCustomMethod>(sequence, 2.6f, 0f);
		dropBark.hub = hub;
		dropBark.sendMessageIndex = 0;
		CorrectEndPoint end = Event<CorrectEndPoint>(sequence, 2.61f, 0f);
		end.hub = hub;
		end.goToPointIndex = 1;
		end.goFromPointIndex = 0;
		MatchObjectExtended walkOut = Event<MatchObjectExtended>(sequence, 2.62f, 0.3f);
		walkOut.AffectedObject = post.playerHandle.gameObject;
		walkOut.hub = hub;
		walkOut.matchObjectIndex = 1;
		MatchFinalCameraPointWithActiveCamera camera = Event<MatchFinalCameraPointWithActiveCamera>(sequence, 2.62f, 0.3f);
		camera.hub = hub;
		camera.finalCameraPointIndex = 2;
		Event<EndAllAnimations>(sequence, 2.95f, 0f);
		Event<CustomEndSequence>(sequence, 3f, 0f);
	}

	/// <summary>
	/// The bulldog (asleep: its AI off) with its yard, bowl, the meat, and the key it guards.
	/// </summary>
	static void AddBulldog(Transform level)
	{
		NPC_AI ai = Npc("Bulldog", new Vector3(15, 0, -15), level, false, NPC_AI.AiState.Idle);
		GameObject dog = ai.gameObject;
		ai.sight = 5f;
		GameObject jaws = Point("Jaws", dog.transform.position, dog.transform).gameObject;
		jaws.AddComponent<bulldogCatch>().force = 300f;
		ai.idleStats.animationData.STATE_ANIMATION_NAME = "idle";
		ai.chasingStats = new ChasingStatsSerializable
		{
			chasingEnabled = true, chasingCheckEnabled = true, statesWhereCheck = new List<NPC_AI.AiState> { NPC_AI.AiState.Idle },
			checkFrequency = 0.5f, isCatchOnCollision = false, requiredSqrDistanceToCatchTarget = 1f, catchReceiver = jaws, catchFunctionName = "attackCat"
		};
		ai.chasingStats.animationData.STATE_ANIMATION_NAME = "run";
		ai.chasingStats.audio = new StateAudio { playAudio = true, sound = Sound("bark") };
		// Having knocked the cat away, it stands over it growling for a second, then idles.
		ai.chasingStats.stateToChangeAfterCatch = NPC_AI.AiState.Attack;
		ai.attackStats = new AttackStatsSerializable { isAttackTimeLimited = true, attackMaxTime = 1f, stateToChangeAfterTime = NPC_AI.AiState.Idle, isKinematicDefault = true };
		ai.attackStats.animationData.STATE_ANIMATION_NAME = "growl";
		ai.attackStats.audio = new StateAudio { playAudio = true, sound = Sound("snarl") };
		ai.normalStats = new NormalStatsSerializable { isKinematicDefault = true };
		ai.normalStats.animationData.STATE_ANIMATION_NAME = "sleep";
		ActivateNPC activator = dog.AddComponent<ActivateNPC>();

		Transform yard = Point("DogYard", dog.transform.position, level);
		yard.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		yard.gameObject.AddComponent<ActivateNpcsAndRigidbodies>().activateNpcs = new List<ActivateNPC> { activator };
		CustomTrigger enter = yard.gameObject.AddComponent<CustomTrigger>();
		enter.triggerMask = 1 << PlayerLayer;
		enter.callObject = yard.gameObject;
		enter.methodName = "proceedChangeAll";

		Collider bowlTrigger = FoodBowl("DogBowl", new Vector3(13, 0, -13), level, dog, false).collider;
		GameObject meat = Point("Meat", new Vector3(5, 0, -10), level).gameObject;
		meat.layer = FoodLayer;
		meat.tag = "Meat";
		meat.AddComponent<Rigidbody>();
		meat.AddComponent<BoxCollider>();

		GameObject key = Point("Key", new Vector3(15, 0, -16), level).gameObject;
		key.SetActive(false);
		RandomSpawner keySpawner = Point("KeySpawner", key.transform.position, level).gameObject.AddComponent<RandomSpawner>();
		keySpawner.objectToSpawn = key;
		Interaction takeKey = MakeInteraction("TakeKey", level, key.transform.position, InteractionController.InteractionType.eat);
		takeKey.ignoreCollision = true;
		takeKey.objectToDisappear = key;
		takeKey.rewardFirstTime = new RewardData { type = RewardData.RewardType.Money, gems = 5 };
		CallCustomMethod points = Event<CallCustomMethod>(takeKey.sequence.gameObject, 0.1f, 0f);
		points.eventReceiver = dog;
		points.methodName = "addPoints";
		Event<PlayCatAnimation>(takeKey.sequence.gameObject, 0.1f, 1f).animationType = InteractionAnimations.AnimationType.eat;
		Event<FinishInteractionOnly>(takeKey.sequence.gameObject, 1.2f, 0.3f);

		dog.AddComponent<ToggleTrigger>().collidersToToggle = new List<Collider> { bowlTrigger };
		CustomCollision bump = dog.AddComponent<CustomCollision>();
		bump.collisionMask = 1 << PlayerLayer;
		bump.eventReceiver = dog;
		bump.methodName = "wrongFood";
		BulldogFood food = dog.AddComponent<BulldogFood>();
		food.firstTipString = "the bulldog looks hungry";
		food.wrongFoodString = "the bulldog only eats meat";
		food.wrongFoodAudio = new AudioClip { name = "growl" };
		food.eatSound = new AudioClip { name = "chomp" };
		food.foodLocation = Point("DogDish", new Vector3(13, 0, -13.5f), level);
		food.keySpawner = keySpawner;
		food.interactionKey = food.interactionToUse = takeKey;
	}

	/// <summary>
	/// The kitchen's brew: three bottles by the pot, each an interaction whose cutscene tips the
	/// bottle (the pot's look-at point follows it) and colours the steam. With all three in, the
	/// steam turns to fire, the brew's combo pays and the cook walks his path to the stove, where he
	/// stops and puts the fire out. Once it is out, the cook turns on the cat, angry, and shakes his
	/// ladle, and the chef comes running with his broom, which knocks a walking cat away.
	/// </summary>
	static void AddKitchen(Transform level)
	{
		GameObject pot = Point("Pot", new Vector3(-15, 0, 0), level).gameObject;
		Combo brew = pot.AddComponent<Combo>();
		brew.comboName = "Witch's brew";
		brew.comboID = "brew";
		brew.pointsReward = 500;
		brew.rewardFirstTime = new RewardData { type = RewardData.RewardType.Money, gems = 3 };
		brew.rewardNextTime = new RewardData { type = RewardData.RewardType.Money, gold = 10 };
		brew.additionalReceiverData = new ComboReceiverData[0];
		PotInteractionController brewing = pot.AddComponent<PotInteractionController>();
		brewing.steamParticleSystem = Point("Steam", pot.transform.position, pot.transform).gameObject.AddComponent<ParticleSystem>();
		brewing.steamParticleSystem.Play();
		brewing.steamParticle = brewing.steamParticleSystem.gameObject.AddComponent<ParticleController>();
		ParticleEmitter flames = Point("Fire", pot.transform.position, pot.transform).gameObject.AddComponent<ParticleEmitter>();
		flames.emit = false;
		flames.maxEnergy = 0.2f;
		brewing.fireParticle = flames.gameObject.AddComponent<ParticleController>();
		brewing.fireParticle.emitters = brewing.fireParticleEmmiter = new[] { flames };
		brewing.followPoint = Point("PotLookAt", pot.transform.position, pot.transform).gameObject.AddComponent<FollowPoint>();
		brewing.redBottle = Bottle(level, pot, "Red", -1f, out brewing.redBottleAnimation);
		brewing.greenBottle = Bottle(level, pot, "Green", 0f, out brewing.greenBottleAnimation);
		brewing.blueBottle = Bottle(level, pot, "Blue", 1f, out brewing.blueBottleAnimation);

		NPC_AI cook = Npc("Cook", new Vector3(-18, 0, 3), level, false, NPC_AI.AiState.Idle);
		cook.idleStats.animationData.STATE_ANIMATION_NAME = "stir";
		cook.tweenStats.animationData.STATE_ANIMATION_NAME = "walk";
		FakeTweenPath path = Point("CookPath", cook.transform.position, level).gameObject.AddComponent<FakeTweenPath>();
		path.tweenPoints = new List<Transform> { Point("CookPath1", new Vector3(-18, 0, 3), path.transform), Point("CookPath2", new Vector3(-14, 0, 1), path.transform) };
		cook.tweenStats.fakePath = path;
		brewing.asianChefTween = NpcChange("CookToPot", level, cook, NPC_AI.AiState.FakeTween);

		GameObject stove = Point("Stove", new Vector3(-14, 0, 0.5f), level).gameObject;
		stove.AddComponent<BoxCollider>().isTrigger = true;
		InvokeStateChange stop = stove.AddComponent<InvokeStateChange>();
		stop.newState = NPC_AI.AiState.Idle;
		stop.reloateAI = true;
		stop.placeToRelocate = Point("StovePlace", new Vector3(-14, 0, 0.5f), stove.transform);
		CustomTrigger arrive = stove.AddComponent<CustomTrigger>();
		arrive.triggerMask = 1 << NpcLayer;
		arrive.callObject = stove;
		arrive.methodName = "changeState";
		arrive.otherObjectsToCall = new List<EventReceiverData> { new EventReceiverData { receiver = pot, method = "putOutFire" } };

		brewing.asianChefParams = cook.gameObject.AddComponent<ChangeStateParams>();
		brewing.asianChefParams.stateToModify = NPC_AI.AiState.Normal;
		brewing.asianChefParams.isFacing = true;
		brewing.asianChefParams.newStateParams = new StateStatsSerializable { isKinematicDefault = true, audio = new StateAudio { playAudio = true, sound = Sound("grumble") } };
		brewing.asianChefParams.newStateParams.animationData.STATE_ANIMATION_NAME = "angry";
		ChangeNPCAnimation ladle = cook.gameObject.AddComponent<ChangeNPCAnimation>();
		ladle.thisAI = cook;
		ladle.requireNPCActive = true;
		ladle.newClip = "shake ladle";
		ladle.playSound = true;
		ladle.soundToPlay = Sound("clang");
		ladle.changeBack = true;
		ladle.timeToChangeBack = 2f;
		ladle.changeAfterDelayClip = "angry";
		brewing.asianChefStateMad = Point("CookMad", cook.transform.position, level).gameObject.AddComponent<ActivateNpcsAndRigidbodies>();
		brewing.asianChefStateMad.animationChanges = new List<ChangeNPCAnimation> { ladle };

		NPC_AI chef = Npc("Chef", new Vector3(-18, 0, -3), level, false, NPC_AI.AiState.Idle);
		chef.chasingStats.chasingEnabled = true;
		chef.chasingStats.animationData.STATE_ANIMATION_NAME = "run";
		brewing.chefStateMad = NpcChange("ChefMad", level, chef, NPC_AI.AiState.Chase);
		InvokeStateChange whistle = brewing.chefStateMad.changeStates[0];
		whistle.playSound = true;
		whistle.clip = new AudioClip { name = "whistle" };
		GameObject broom = Point("Broom", chef.transform.position + new Vector3(0, 0.5f, 0.5f), chef.transform).gameObject;
		broom.AddComponent<BoxCollider>();
		BroomCollision sweep = broom.AddComponent<BroomCollision>();
		sweep.playerLayer = 1 << PlayerLayer;
		sweep.force = 300f;
		sweep.timeConfused = 1.5f;
	}

	/// <summary>
	/// A bottle by the pot, and its interaction: the cat paws the bottle over (it looks at it and
	/// tips), and the bottle's colour goes into the steam.
	/// </summary>
	static Transform Bottle(Transform level, GameObject pot, string colour, float offset, out Animation tip)
	{
		Interaction paw = MakeInteraction(colour + "Bottle", level, pot.transform.position + new Vector3(1, 1, offset), InteractionController.InteractionType.scratch);
		paw.rewardFirstTime = new RewardData { type = RewardData.RewardType.Money, gold = 5 };
		tip = paw.gameObject.AddComponent<Animation>();
		tip.clip = new AnimationClip { name = "tip over" };
		CallCustomMethod look = Event<CallCustomMethod>(paw.sequence.gameObject, 0.1f, 0f);
		look.eventReceiver = pot;
		look.methodName = colour.ToLower() + "BottleInteraction";
		Event<PlayCatAnimation>(paw.sequence.gameObject, 0.1f, 1f).animationType = InteractionAnimations.AnimationType.scratch;
		CallCustomMethod pour = Event<CallCustomMethod>(paw.sequence.gameObject, 1.2f, 0f);
		pour.eventReceiver = pot;
		pour.methodName = "changeSteamColor" + colour;
		Event<CustomEndSequence>(paw.sequence.gameObject, 1.5f, 0f);
		return paw.transform;
	}

	/// <summary>
	/// Two mice hide under the table; near it, a tip hints at them. The cat bumping the table wakes
	/// them: a moment later they run and the table flies off them, and the hint is called off. A
	/// mouse the cat then catches dies for the mice's combo; one that reaches its hole is gone.
	/// </summary>
	static void AddMice(Transform level)
	{
		GameObject table = Point("Table", new Vector3(0, 0, 15), level).gameObject;
		table.AddComponent<Rigidbody>().isKinematic = true;
		table.AddComponent<BoxCollider>();
		GameObject under = Point("UnderTable", table.transform.position, level).gameObject;
		under.AddComponent<BoxCollider>().isTrigger = true;
		TipInvoke hint = under.AddComponent<TipInvoke>();
		hint.invokeOnStart = false;
		hint.invokeAfterMin = hint.invokeAfterMax = 3f;
		hint.textLocalizationKey = "something squeaks under the table";
		CustomTrigger near = under.AddComponent<CustomTrigger>();
		near.triggerMask = 1 << PlayerLayer;
		near.callObject = under;
		near.methodName = "invokeTip";
		CustomCollision bump = table.AddComponent<CustomCollision>();
		bump.collisionMask = 1 << PlayerLayer;
		bump.otherObjectsToCall = new List<EventReceiverData>();

		GameObject mice = Point("Mice", table.transform.position, level).gameObject;
		Combo caught = mice.AddComponent<Combo>();
		caught.comboName = "Mouse caught";
		caught.comboID = "mouse";
		caught.requiredItems = 1;
		caught.pointsReward = 300;
		caught.rewardFirstTime = new RewardData { type = RewardData.RewardType.Money, gold = 10 };
		caught.rewardNextTime = new RewardData { type = RewardData.RewardType.Money, gold = 2 };
		caught.additionalReceiverData = new ComboReceiverData[0];
		NPCController nest = mice.AddComponent<NPCController>();
		nest.npcs = new List<NPC_AI>();
		for (int i = 1; i <= 2; i++)
		{
			NPC_AI mouse = Npc("Mouse" + i, table.transform.position + new Vector3(i * 0.3f, 0, 0), mice.transform, false, NPC_AI.AiState.Run);
			mouse.runningStats.runningAwayEnabled = true;
			mouse.runningStats.animationData.STATE_ANIMATION_NAME = "run";
			mouse.gameObject.AddComponent<ActivateNPC>();
			HitTable wake = mouse.gameObject.AddComponent<HitTable>();
			wake.tableRigidbody = table.rigidbody;
			wake.tipInvoke = hint;
			DieOnCollision death = mouse.gameObject.AddComponent<DieOnCollision>();
			death.playerLayer = 1 << PlayerLayer;
			death.canDie = false;
			death.dieSound = Sound("squeak");
			death.points = 50;
			death.name = "mouse";
			nest.npcs.Add(mouse);
			bump.otherObjectsToCall.Add(new EventReceiverData { receiver = mouse.gameObject, method = "hitTable" });
			bump.otherObjectsToCall.Add(new EventReceiverData { receiver = mouse.gameObject, method = "enableDeathDelay" });
		}
		GameObject hole = Point("MouseHole", new Vector3(5, 0, 18), level).gameObject;
		hole.AddComponent<BoxCollider>().isTrigger = true;
		hole.AddComponent<CustomDisappear>().npcController = nest;
		CustomTrigger gone = hole.AddComponent<CustomTrigger>();
		gone.triggerMask = 1 << NpcLayer;
		gone.destroyCollider = false;
		gone.callObject = hole;
		gone.methodName = "removeNPC";
	}

	/// <summary>
	/// A bowl whose trigger takes food: meat (tag "Meat") calls the eater's correctFood, a vegetable its wrongFood.
	/// </summary>
	static GameObject FoodBowl(string name, Vector3 at, Transform level, GameObject eater, bool desactivateOnStart)
	{
		GameObject bowl = Point(name, at, level).gameObject;
		bowl.AddComponent<BoxCollider>().isTrigger = true;
		foreach (string food in new[] { "Meat", "Vegetable" })
		{
			CustomTrigger fed = bowl.AddComponent<CustomTrigger>();
			fed.triggerMask = 1 << FoodLayer;
			fed.isTagRequired = true;
			fed.tagIfRequired = food;
			fed.desactivateOnStart = desactivateOnStart;
			fed.destroyCollider = false;
			fed.callObject = eater;
			fed.methodName = food == "Meat" ? "correctFood" : "wrongFood";
		}
		return bowl;
	}

	/// <summary>
	/// The puppy roams until the cat bumps into it: caught, it sits, asks for food and its bowl
	/// opens. Food that is not meat sends it roaming again (and it can't be caught for 10 s); meat
	/// goes to its dish and is eaten, the puppy falls asleep snoring, can be petted (an
	/// interaction), and the feeding pays 1000 points.
	/// </summary>
	static void AddPuppy(Transform level)
	{
		NPC_AI puppy = Npc("Puppy", new Vector3(15, 0, 10), level, true, NPC_AI.AiState.FreeRoam);
		puppy.freeroamStats.animationData.STATE_ANIMATION_NAME = "walk";
		puppy.idleStats.animationData.STATE_ANIMATION_NAME = "sit";
		puppy.normalStats.animationData.STATE_ANIMATION_NAME = "eat";
		puppy.normalStats.animationData.ALT_ANIMATION_NAME = "sleep";
		puppy.normalStats.audio.sound = Sound("snore");
		GameObject bowl = FoodBowl("PuppyBowl", new Vector3(13, 0, 10), level, puppy.gameObject, true);
		puppy.gameObject.AddComponent<ToggleTrigger>().collidersToToggle = new List<Collider> { bowl.collider };
		CustomCollision bump = puppy.gameObject.AddComponent<CustomCollision>();
		bump.collisionMask = 1 << PlayerLayer;
		bump.eventReceiver = puppy.gameObject;
		bump.methodName = "catFound";

		Interaction pet = MakeInteraction("PetPuppy", level, puppy.transform.position, InteractionController.InteractionType.scratch);
		pet.ignoreCollision = true;
		pet.rewardFirstTime = new RewardData { type = RewardData.RewardType.Money, gold = 15 };
		Event<PlayCatAnimation>(pet.sequence.gameObject, 0.1f, 1f).animationType = InteractionAnimations.AnimationType.scratch;
		Event<FinishInteractionOnly>(pet.sequence.gameObject, 1.2f, 0.3f);
		// Petted, it wakes and follows the cat about.
		InvokeStateChange follow = Point("PuppyFollows", puppy.transform.position, level).gameObject.AddComponent<InvokeStateChange>();
		follow.aiToChange = puppy;
		follow.newState = NPC_AI.AiState.Follow;
		CallCustomMethod followCat = Event<CallCustomMethod>(pet.sequence.gameObject, 1.2f, 0f);
		followCat.eventReceiver = follow.gameObject;
		followCat.methodName = "changeState";
		puppy.followStats.animationData.STATE_ANIMATION_NAME = "walk";
		PuppyFood quest = puppy.gameObject.AddComponent<PuppyFood>();
		quest.wrongFoodAudio = new AudioClip { name = "whimper" };
		quest.eatSound = new AudioClip { name = "munch" };
		quest.foodLocation = Point("PuppyDish", new Vector3(13, 0, 10.5f), level);
		quest.interactionToUse = pet;
		string[] foods = { "Sausage", "Meat", "Carrot", "Vegetable" };
		for (int i = 0; i < foods.Length; i += 2)
		{
			GameObject food = Point(foods[i], new Vector3(10, 0, 12 + i), level).gameObject;
			food.layer = FoodLayer;
			food.tag = foods[i + 1];
			food.AddComponent<Rigidbody>();
			food.AddComponent<BoxCollider>();
		}
	}

	/// <summary>
	/// The balloon pump: the cat stepping on its pedal blows a balloon at the nozzle, which grows
	/// through the pump's animation and then drifts off; the pedal rests until the balloon is done,
	/// and the pump holds ten balloons.
	/// </summary>
	static void AddBalloonPump(Transform level)
	{
		GameObject balloon = Host.NewPrefab("Balloon");
		balloon.AddComponent<SphereCollider>();
		balloon.AddComponent<Rigidbody>().useGravity = false;
		GameObject pump = Point("BalloonPump", new Vector3(-15, 0, -15), level).gameObject;
		pump.AddComponent<AudioSource>();
		BalloonFactory factory = pump.AddComponent<BalloonFactory>();
		factory.BalloonPrefab = balloon;
		factory.spawnPosition = Point("BalloonNozzle", pump.transform.position + Vector3.up, pump.transform);
		factory.pumpAnimation = new AnimationClip { name = "pump", length = 2f };
		factory.sound = Sound("pump");
		factory.triggerCollider = pump.AddComponent<BoxCollider>();
		factory.triggerCollider.isTrigger = true;
		CustomTrigger pedal = pump.AddComponent<CustomTrigger>();
		pedal.triggerMask = 1 << PlayerLayer;
		pedal.destroyCollider = false;
		pedal.callObject = pump;
		pedal.methodName = "spawnBalloon";
	}

	/// <summary>
	/// The shed's key lies in the hall; its spawner places it until it has been taken once. Taking
	/// it throws off the shed's padlock and offers the shed's interaction: the cat pushes the door
	/// open.
	/// </summary>
	static void AddShed(Transform level)
	{
		GameObject door = Point("ShedDoor", new Vector3(0, 0, -18), level).gameObject;
		Interaction open = MakeInteraction("OpenShed", level, new Vector3(0, 0, -17), InteractionController.InteractionType.scratch);
		open.ignoreCollision = true;
		open.objectToDisappear = door;
		open.rewardFirstTime = new RewardData { type = RewardData.RewardType.Money, gems = 3 };
		Event<PlayCatAnimation>(open.sequence.gameObject, 0.1f, 1f).animationType = InteractionAnimations.AnimationType.scratch;
		Event<FinishInteractionOnly>(open.sequence.gameObject, 1.2f, 0.3f);
		RandomSpawner spawner = Point("ShedKeySpawner", new Vector3(-3, 0, -12), level).gameObject.AddComponent<RandomSpawner>();
		spawner.saveInPrefs = true;
		spawner.prefsID = "ShedKey";
		spawner.maxUsedCount = 1;
		GameObject key = Point("ShedKey", spawner.transform.position, spawner.transform).gameObject;
		key.SetActive(false);
		key.AddComponent<SphereCollider>().isTrigger = true;
		KeyCollision pickup = key.AddComponent<KeyCollision>();
		pickup.collisionMask = 1 << PlayerLayer;
		pickup.objectsToDestroyOnCollect = new List<GameObject> { Point("Padlock", new Vector3(0, 1, -18), door.transform).gameObject };
		pickup.keyInteraction = open;
		spawner.objectToSpawn = key;
	}

	/// <summary>
	/// The cat's bed: lying down on it starts the nap at once (no button): the cat sleeps, the
	/// view's eyelids close and, two seconds on, open again.
	/// </summary>
	static void AddBed(Transform level)
	{
		Interaction nap = MakeInteraction("Nap", level, new Vector3(-16, 0, 16), InteractionController.InteractionType.scratch);
		nap.ignoreCollision = true;
		nap.rewardFirstTime = new RewardData { type = RewardData.RewardType.Money, gold = 10 };
		CameraEyes eyes = Point("Eyelids", nap.cameraHandle.position, nap.cameraHandle).gameObject.AddComponent<CameraEyes>();
		eyes.eyes = new List<EyeWink>();
		foreach (string lid in new[] { "UpperLid", "LowerLid" })
		{
			EyeWink wink = Point(lid, eyes.transform.position, eyes.transform).gameObject.AddComponent<EyeWink>();
			wink.gameObject.AddComponent<Animation>();
			wink.open = "open";
			wink.close = "close";
			eyes.eyes.Add(wink);
		}
		Event<PlayCatAnimation>(nap.sequence.gameObject, 0.1f, 2f).animationType = InteractionAnimations.AnimationType.sleep;
		Event<WinkEyes>(nap.sequence.gameObject, 0.3f, 0f).eyes = eyes;
		WinkEyes wake = Event<WinkEyes>(nap.sequence.gameObject, 2.3f, 0f);
		wake.eyes = eyes;
		wake.shouldOpen = true;
		Event<CustomEndSequence>(nap.sequence.gameObject, 2.5f, 0f);
		GameObject bed = Point("Bed", nap.transform.position, level).gameObject;
		bed.AddComponent<BoxCollider>().isTrigger = true;
		bed.AddComponent<SetAutomaticAndStartInteraction>().inter = nap;
		CustomTrigger lieDown = bed.AddComponent<CustomTrigger>();
		lieDown.triggerMask = 1 << PlayerLayer;
		lieDown.callObject = bed;
		lieDown.methodName = "proceed";
	}

	/// <summary>
	/// A fly, which starts buzzing about when the cat comes into the kitchen and zips about at random
	/// once the cat is far off; the cat swatting it ("send Fly OnCollisionEnter Player 1") kills it,
	/// and it drops.
	/// </summary>
	static void AddFly(Transform level)
	{
		NPC_AI fly = Npc("Fly", new Vector3(-12, 1.5f, 3), level, false, NPC_AI.AiState.FreeRoam);
		Transform kitchen = Point("Kitchen", new Vector3(-14, 0, 2), level);
		kitchen.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		kitchen.gameObject.AddComponent<ActivateNpcsAndRigidbodies>().activateNpcs = new List<ActivateNPC> { fly.gameObject.AddComponent<ActivateNPC>() };
		CustomTrigger enter = kitchen.gameObject.AddComponent<CustomTrigger>();
		enter.triggerMask = 1 << PlayerLayer;
		enter.callObject = kitchen.gameObject;
		enter.methodName = "proceedChangeAll";
		fly.movementType = NPC_AI.MovementType.Flying;
		fly.freeroamStats.animationData.STATE_ANIMATION_NAME = "buzz";
		fly.freeroamStats.isKinematicDefault = true;
		fly.randomrunStats = new RandomrunStatsSerializable { checkRandomrun = true, statesWhereCheck = new List<NPC_AI.AiState> { NPC_AI.AiState.FreeRoam }, checkFrequency = 1f, randomRunDistance = 20f, isKinematicDefault = true };
		fly.randomrunStats.animationData.STATE_ANIMATION_NAME = "zip";
		fly.deadStats.animationData.STATE_ANIMATION_NAME = "dead";
		fly.deadStats.audio = new StateAudio { playAudio = true, sound = Sound("splat") };
		CustomCollision swat = fly.gameObject.AddComponent<CustomCollision>();
		swat.collisionMask = 1 << PlayerLayer;
		swat.eventReceiver = fly.gameObject;
		swat.methodName = "die";
	}

	/// <summary>
	/// The interactions that the game's achievements stand for, each a short cutscene that submits
	/// its achievement at the end: the cat's own food bowl (EatTheMeal), the fridge (OpenTheFridge),
	/// the vacuum cleaner (RideTheVacuumCleaner) and the lawnmower (StartTheLawnmower).
	/// </summary>
	static void AddAchievementInteractions(Transform level)
	{
		AchievementInteraction("CatBowl", level, new Vector3(-8, 0, -4), InteractionController.InteractionType.eat, AchievementsController.AchievementId.EatTheMeal);
		AchievementInteraction("Fridge", level, new Vector3(-18, 0, 6), InteractionController.InteractionType.scratch, AchievementsController.AchievementId.OpenTheFridge);
		AchievementInteraction("VacuumCleaner", level, new Vector3(8, 0, 8), InteractionController.InteractionType.scratch, AchievementsController.AchievementId.RideTheVacuumCleaner);
		AchievementInteraction("Lawnmower", level, new Vector3(18, 0, 0), InteractionController.InteractionType.scratch, AchievementsController.AchievementId.StartTheLawnmower);
	}

	static void AchievementInteraction(string name, Transform level, Vector3 position, InteractionController.InteractionType type, AchievementsController.AchievementId achievement)
	{
		Interaction interaction = MakeInteraction(name, level, position, type);
		interaction.rewardFirstTime = new RewardData { type = RewardData.RewardType.Money, gold = 5 };
		interaction.triggerAchievement = true;
		interaction.achievementId = achievement;
		Event<PlayCatAnimation>(interaction.sequence.gameObject, 0.1f, 1f).animationType = type == InteractionController.InteractionType.eat ? InteractionAnimations.AnimationType.eat : InteractionAnimations.AnimationType.scratch;
		Event<FinishInteractionOnly>(interaction.sequence.gameObject, 1.2f, 0.3f);
	}

	/// <summary>
	/// An NPC on the NPC layer: a kinematic body with its collider, sound and animations, and its AI
	/// (switched off unless active) with every state's stats and no checks running.
	/// </summary>
	static NPC_AI Npc(string name, Vector3 position, Transform parent, bool active, NPC_AI.AiState state)
	{
		GameObject npc = Point(name, position, parent).gameObject;
		npc.layer = NpcLayer;
		npc.AddComponent<Rigidbody>().isKinematic = true;
		npc.AddComponent<BoxCollider>();
		npc.AddComponent<AudioSource>();
		npc.AddComponent<Animation>();
		NPC_AI ai = npc.AddComponent<NPC_AI>();
		ai.enabled = active;
		ai.state = state;
		ai.idleStats = new IdleStatsSerializable { statesWhereCheck = new List<NPC_AI.AiState>() };
		ai.chasingStats = new ChasingStatsSerializable { statesWhereCheck = new List<NPC_AI.AiState>() };
		ai.normalStats = new NormalStatsSerializable();
		ai.randomrunStats = new RandomrunStatsSerializable { statesWhereCheck = new List<NPC_AI.AiState>() };
		ai.runningStats = new RunningStatsSerializable { statesWhereCheck = new List<NPC_AI.AiState>() };
		ai.attackStats = new AttackStatsSerializable();
		ai.deadStats = new DeadStatsSerializable();
		ai.followStats = new FollowStatsSerializable();
		ai.freeroamStats = new FreeroamStatsSerializable();
		ai.tweenStats = new TweenStatsSerializable();
		ai.raycastData = new RaycastDataSerializable();
		return ai;
	}

	/// <summary>
	/// A switch that wakes an NPC (its ActivateNPC) and puts it in the given state.
	/// </summary>
	static ActivateNpcsAndRigidbodies NpcChange(string name, Transform parent, NPC_AI ai, NPC_AI.AiState state)
	{
		GameObject go = Point(name, ai.transform.position, parent).gameObject;
		ActivateNpcsAndRigidbodies change = go.AddComponent<ActivateNpcsAndRigidbodies>();
		change.activateNpcs = new List<ActivateNPC> { ai.gameObject.AddComponent<ActivateNPC>() };
		InvokeStateChange toState = go.AddComponent<InvokeStateChange>();
		toState.aiToChange = ai;
		toState.newState = state;
		change.changeStates = new List<InvokeStateChange> { toState };
		return change;
	}

	/// <summary>
	/// An interaction's trigger with its handles for the cat and the cinematic camera, and an empty
	/// uSequencer cutscene under it.
	/// </summary>
	static Interaction MakeInteraction(string name, Transform parent, Vector3 position, InteractionController.InteractionType type)
	{
		Transform root = Point(name, position, parent);
		root.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		Interaction interaction = root.gameObject.AddComponent<Interaction>();
		interaction.type = type;
		interaction.prefsID = name;
		interaction.cameraHandle = Point(name + "Camera", position + new Vector3(0, 1.5f, -2), root);
		interaction.playerHandle = Point(name + "Player", position, root);
		interaction.sequence = Point(name + "Cutscene", position, root).gameObject.AddComponent<USSequencer>();
		return interaction;
	}

	static T Event<T>(GameObject sequence, float fireTime, float duration) where T : USEventBase
	{
		T e = Point(typeof(T).Name, sequence.transform.position, sequence.transform).gameObject.AddComponent<T>();
		e.FireTime = fireTime;
		e.Duration = duration;
		return e;
	}

	static AnimationSoundSerialized Sound(string clip)
	{
		return new AnimationSoundSerialized { clips = new List<AudioClip> { new AudioClip { name = clip } } };
	}
}
