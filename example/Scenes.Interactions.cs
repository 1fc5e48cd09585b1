using System.Collections.Generic;
using UnityEngine;
using WellFired;

/// <summary>
/// A level's interactions, its bulldog and a tip. The scratching post offers its interaction when
/// the cat comes to it; its cutscene walks the cat in, scratches, drips points and gold and walks
/// it out. The bulldog sleeps in its yard until the cat comes in (DogYard), then chases a cat that
/// comes near and knocks it away. Its quest: the cat bumping the dog makes it growl and, later, tip
/// that it eats meat; meat dropped in its bowl is eaten, the dog sleeps and the key it guarded can
/// be taken (an interaction). The sofa shows a tip when the cat reaches it.
/// </summary>
public static partial class Scenes
{
	public const int FoodLayer = 16;

	static partial void AddInteractionProps(GameObject level)
	{
		GiveCatsTheirInteractionParts();
		AddScratchPost(level.transform);
		AddBulldog(level.transform);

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
		GameObject dog = Point("Bulldog", new Vector3(15, 0, -15), level).gameObject;
		dog.AddComponent<Rigidbody>().isKinematic = true;
		dog.AddComponent<BoxCollider>();
		dog.AddComponent<AudioSource>();
		dog.AddComponent<Animation>();
		NPC_AI ai = dog.AddComponent<NPC_AI>();
		ai.enabled = false;
		ai.state = NPC_AI.AiState.Idle;
		ai.sight = 5f;
		GameObject jaws = Point("Jaws", dog.transform.position, dog.transform).gameObject;
		jaws.AddComponent<bulldogCatch>().force = 300f;
		ai.idleStats = new IdleStatsSerializable { statesWhereCheck = new List<NPC_AI.AiState>() };
		ai.idleStats.animationData.STATE_ANIMATION_NAME = "idle";
		ai.chasingStats = new ChasingStatsSerializable
		{
			chasingEnabled = true, chasingCheckEnabled = true, statesWhereCheck = new List<NPC_AI.AiState> { NPC_AI.AiState.Idle },
			checkFrequency = 0.5f, isCatchOnCollision = false, requiredSqrDistanceToCatchTarget = 1f, catchReceiver = jaws, catchFunctionName = "attackCat"
		};
		ai.chasingStats.animationData.STATE_ANIMATION_NAME = "run";
		ai.chasingStats.audio = new StateAudio { playAudio = true, sound = Sound("bark") };
		ai.normalStats = new NormalStatsSerializable { isKinematicDefault = true };
		ai.normalStats.animationData.STATE_ANIMATION_NAME = "sleep";
		ai.randomrunStats = new RandomrunStatsSerializable { statesWhereCheck = new List<NPC_AI.AiState>() };
		ai.runningStats = new RunningStatsSerializable { statesWhereCheck = new List<NPC_AI.AiState>() };
		ai.attackStats = new AttackStatsSerializable();
		ai.deadStats = new DeadStatsSerializable();
		ai.followStats = new FollowStatsSerializable();
		ai.freeroamStats = new FreeroamStatsSerializable();
		ai.tweenStats = new TweenStatsSerializable();
		ai.raycastData = new RaycastDataSerializable();
		ActivateNPC activator = dog.AddComponent<ActivateNPC>();

		Transform yard = Point("DogYard", dog.transform.position, level);
		yard.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		yard.gameObject.AddComponent<ActivateNpcsAndRigidbodies>().activateNpcs = new List<ActivateNPC> { activator };
		CustomTrigger enter = yard.gameObject.AddComponent<CustomTrigger>();
		enter.triggerMask = 1 << PlayerLayer;
		enter.callObject = yard.gameObject;
		enter.methodName = "proceedChangeAll";

		GameObject bowl = Point("DogBowl", new Vector3(13, 0, -13), level).gameObject;
		Collider bowlTrigger = bowl.AddComponent<BoxCollider>();
		bowlTrigger.isTrigger = true;
		CustomTrigger fed = bowl.AddComponent<CustomTrigger>();
		fed.triggerMask = 1 << FoodLayer;
		fed.destroyCollider = false;
		fed.callObject = dog;
		fed.methodName = "correctFood";
		GameObject meat = Point("Meat", new Vector3(5, 0, -10), level).gameObject;
		meat.layer = FoodLayer;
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
