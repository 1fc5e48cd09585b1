/*
 * Plays the House level through its interactions, one scenario per test. Each test enters the
 * level through EnterLevel, which leaves a returning player in active gameplay. It then drives the
 * scene by touching objects together with Touch, sending GUI messages with Host.Send and advancing
 * the engine clock with Host.Run. Assertions read the results from the scene, the sound manager's
 * list of played clips, the shown panels and the saved prefs. Every test ends by requiring that
 * the host recorded no exception, and each starts from a fresh engine and data folder set up by
 * the base class.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The House's interactions, its bulldog, its quest and a tip, entered as the level chooser
/// enters the level.
/// </summary>
public class InteractionTests : GameTest
{
	/// <summary>
	/// True if the clip name was recorded at any point in the run, whatever the count or order, so
	/// a check passes even when the sound played well before the assertion.
	/// </summary>
	static bool Played(string clip)
	{
		return SoundManager.Instance.playedSFX.Contains(clip);
	}

	[Fact]
	public void ScratchingPostCutscenePlaysToTheEndAndSavesItsReward()
	{
		EnterLevel(Scenes.House);
		GameObject post = GameObject.Find("ScratchPost");
		Touch("OnTriggerEnter", Player, post);
		Assert.True(Shown("InteractionButton"));

		// The cutscene runs on the engine clock. After 1.5 s the cat is parented to
		// ScratchPostPlayer and plays scratch. 2 s more takes it past the end, where the parent is
		// cleared and the cat stands at ScratchEnd.
		Assert.True(Host.Send("GuiBindings", "interactionPressed"));
		Assert.True(GameState.Instance.cinematicAcive);
		Host.Run(1.5f);
		Assert.Equal(GameObject.Find("ScratchPostPlayer").transform, Player.transform.parent);
		Assert.True(Player.animation.IsPlaying("scratch"));
		Host.Run(2f);

		Assert.False(GameState.Instance.cinematicAcive);
		Assert.Null(Player.transform.parent);
		Assert.True(Player.transform.position == GameObject.Find("ScratchEnd").transform.position);
		Assert.Null(GameObject.Find("Bark"));
		Assert.True(Played("meow") && Played("scratching") && Played("creak"));
		// Both the finished flag and the completed count are prefs keyed by the interaction name,
		// and one play counts exactly once.
		Assert.True(PrefsKeysInteractions.getInteractionFinished("ScratchPost"));
		Assert.Equal(1, PrefsKeysInteractions.getCompletedCount("ScratchPost"));
		// The reward (20 gold, 2 gems) on top of what dripped while scratching: 20 gold over 2 s
		// comes in batches at least 1 s apart (11 at 1.1 s, the other 9 when the event ends).
		Assert.Equal(40, PrefsKeysMain.getGold());
		Assert.Equal(2, PrefsKeysMain.getGems());
		// Free play shows the last award; the total also counts the 50 points dripped in batches of
		// 6 every 0.24 s (8 batches in 2 s; the last 2 when the event ends).
		Assert.Equal(100, PointController.Instance.Points);
		Assert.Equal(150, PrefsKeys.getTotalPointsFreePlay(0));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BulldogWakesChasesTheCatKnocksItAwayAndIdlesAgain()
	{
		EnterLevel(Scenes.House);
		GameObject dog = GameObject.Find("Bulldog");
		NPC_AI ai = dog.GetComponent<NPC_AI>();
		// The dog's AI stays disabled until the cat enters the DogYard trigger. The 0.2 s run
		// gives it time to switch on, in Idle.
		Assert.False(ai.enabled);

		Touch("OnTriggerEnter", Player, GameObject.Find("DogYard"));
		Host.Run(0.2f);
		Assert.True(ai.enabled);
		Assert.Equal(NPC_AI.AiState.Idle, ai.state);

		// Three units along x is close enough that within 0.6 s the dog switches to Chase, with
		// its run animation and a bark.
		Player.transform.position = dog.transform.position + new Vector3(3, 0, 0);
		Host.Run(0.6f);
		Assert.Equal(NPC_AI.AiState.Chase, ai.state);
		Assert.True(dog.animation.IsPlaying("run") && Played("bark"));

		// Having knocked the cat away, it growls over it for a second.
		Player.transform.position = dog.transform.position + new Vector3(0.5f, 0, 0);
		// At half a unit a single step brings the attack. The cat gets positive x velocity, away
		// from the dog, and MoveState stops its walking.
		Host.Step();
		Assert.True(ai.state == NPC_AI.AiState.Attack && Played("snarl"));
		Assert.True(Player.rigidbody.velocity.x > 0f);
		Assert.False(MoveState.Instance.CanWalk);
		// The cat is moved 10 units off so the dog doesn't strike again while the 1.1 s passes.
		// After that, walking is restored and the dog is Idle.
		Player.transform.position = dog.transform.position + new Vector3(10, 0, 0);
		Host.Run(1.1f);
		Assert.True(MoveState.Instance.CanWalk);
		Assert.Equal(NPC_AI.AiState.Idle, ai.state);

		// A cat with no rigidbody to push is let walk again all the same.
		Object.DestroyImmediate(Player.rigidbody);
		// attackCat is called straight on the bulldogCatch child, with no contact, to take the
		// path where the cat has no rigidbody. The same 1.1 s restores walking.
		dog.GetComponentInChildren<bulldogCatch>().attackCat();
		Assert.False(MoveState.Instance.CanWalk);
		Host.Run(1.1f);
		Assert.True(MoveState.Instance.CanWalk);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BulldogQuestFromWrongFoodToTheKey()
	{
		EnterLevel(Scenes.House);
		GameObject dog = GameObject.Find("Bulldog");
		NPC_AI ai = dog.GetComponent<NPC_AI>();
		Touch("OnTriggerEnter", Player, GameObject.Find("DogYard"));

		// The bowl takes only meat: a carrot makes the dog growl, and it stays where it fell.
		GameObject carrot = GameObject.Find("Carrot");
		Vector3 fell = carrot.transform.position;
		// A drop into the bowl is reported as the food touching the DogBowl trigger.
		Touch("OnTriggerEnter", carrot, GameObject.Find("DogBowl"));
		Assert.True(Played("growl") && ai.state != NPC_AI.AiState.Chase && carrot.transform.position == fell);
		// The tip text is checked only after 10.5 s of engine time have passed since the carrot
		// was refused.
		Host.Run(10.5f);
		Assert.Equal("the bulldog only eats meat", GameObject.Find("TipText").GetComponent<UILabel>().text);

		GameObject meat = GameObject.Find("Meat");
		// Meat turns the quest. The dog chases the meat's transform instead of the cat, and the
		// meat snaps to DogDish. The bowl's collider and the dog's CustomCollision are switched
		// off, and the collision is still off after the key is taken.
		Touch("OnTriggerEnter", meat, GameObject.Find("DogBowl"));
		Assert.Equal(NPC_AI.AiState.Chase, ai.state);
		Assert.Equal(meat.transform, ai.player);
		Assert.True(meat.transform.position == GameObject.Find("DogDish").transform.position);
		Assert.False(GameObject.Find("DogBowl").collider.enabled);
		Assert.False(dog.GetComponent<CustomCollision>().isActive);
		// 5.1 s lets the dog eat. The meat is destroyed, the dog returns to Normal and the
		// interaction button is offered.
		Host.Run(5.1f);
		Assert.True(Played("chomp"));
		Assert.Null(GameObject.Find("Meat"));
		Assert.Equal(NPC_AI.AiState.Normal, ai.state);
		Assert.True(Shown("InteractionButton"));

		Assert.True(Host.Send("GuiBindings", "interactionPressed"));
		Host.Run(2f);
		// Taking the key pays 1000 points and 5 gems, removes Key and saves TakeKey as finished.
		Assert.Equal(1000, PointController.Instance.Points);
		Assert.Null(GameObject.Find("Key"));
		Assert.True(PrefsKeysInteractions.getInteractionFinished("TakeKey"));
		Assert.Equal(5, PrefsKeysMain.getGems());
		Assert.False(dog.GetComponent<CustomCollision>().isActive);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SofaTipShowsOnceAndClosesWithOk()
	{
		EnterLevel(Scenes.House);
		GameObject sofa = GameObject.Find("SofaTip");
		// Within 0.5 s the tip panel shows with its OK button, and the sofa creak has played.
		Touch("OnTriggerEnter", Player, sofa);
		Host.Run(0.5f);
		Assert.True(Shown("Tip") && Shown("TipOk") && Played("sofa creak"));
		Assert.Equal("the sofa is great for scratching", GameObject.Find("TipText").GetComponent<UILabel>().text);

		// A tip that comes while another shows takes its place once the shown one has gone.
		Object.FindObjectOfType<GameGUIController>().showTip(false, true, "next tip", 0f, null);
		// 1.5 s is long enough for the first tip to leave and the queued text to replace it in the
		// same panel.
		Host.Run(1.5f);
		Assert.True(Shown("Tip"));
		Assert.Equal("next tip", GameObject.Find("TipText").GetComponent<UILabel>().text);

		Assert.True(Host.Send("TipOk", "OnClick"));
		Host.Run(0.5f);
		Assert.False(Shown("Tip"));
		// Calling invokeTip again after OK shows nothing within 0.5 s, so the sofa's tip does not
		// come back in the same run.
		sofa.GetComponent<TipInvoke>().invokeTip();
		Host.Run(0.5f);
		Assert.False(Shown("Tip"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ThreeBottlesBrewFireTheCookPutsItOutAndTheChefsTurnOnTheCat()
	{
		EnterLevel(Scenes.House);
		PotInteractionController pot = Object.FindObjectOfType<PotInteractionController>();
		NPC_AI cook = GameObject.Find("Cook").GetComponent<NPC_AI>();
		// Each bottle is touched and used in turn. The cutscene moves PotLookAt onto that bottle
		// and is over after 1.7 s in all, before the next bottle starts.
		foreach (string colour in new[] { "Red", "Green", "Blue" })
		{
			Touch("OnTriggerEnter", Player, GameObject.Find(colour + "Bottle"));
			Assert.True(Host.Send("GuiBindings", "interactionPressed"));
			Host.Run(0.5f);
			Assert.True(GameObject.Find("PotLookAt").transform.position == GameObject.Find(colour + "Bottle").transform.position);
			Host.Run(1.2f);
			Assert.False(GameState.Instance.cinematicAcive);
		}
		// The precision argument of 3 compares both values rounded to three decimals, so a green
		// of about 0.333 passes.
		Assert.Equal(1f / 3, pot.steamParticleSystem.startColor.g, 3);
		Assert.True(!pot.steamParticleSystem.isPlaying && pot.fireParticleEmmiter[0].emit);
		Assert.Equal(3, PrefsKeysMain.getGems());
		Assert.Equal(15, PrefsKeysMain.getGold());
		Assert.True(cook.enabled && cook.state == NPC_AI.AiState.FakeTween && cook.animation.IsPlaying("walk"));

		// The cook's arrival is reported as it touching the Stove trigger. It then stands Idle at
		// StovePlace while the flames die down.
		Touch("OnTriggerEnter", cook.gameObject, GameObject.Find("Stove"));
		Assert.Equal(NPC_AI.AiState.Idle, cook.state);
		Assert.True(cook.transform.position == GameObject.Find("StovePlace").transform.position);
		// The flames (0.2) shrink by 0.5 % a frame from 1 s on and go out under 0.1: about 5.6 s.
		Host.Run(6f);
		Assert.False(pot.fireParticleEmmiter[0].emit);
		// Once the fire is out, the cook is back in Normal, facing the cat with its ladle, and the
		// chef is enabled and set on the cat in Chase.
		Assert.Equal(NPC_AI.AiState.Normal, cook.state);
		Assert.True(cook.normalStats.isFacingPlayer && cook.animation.IsPlaying("shake ladle") && Played("grumble") && Played("clang"));
		NPC_AI chef = GameObject.Find("Chef").GetComponent<NPC_AI>();
		Assert.True(chef.enabled && chef.state == NPC_AI.AiState.Chase && Played("whistle"));
		Host.Run(2f);
		Assert.True(cook.animation.IsPlaying("angry"));

		// A hit by the broom stops walking and throws the cat upward. 1.6 s later it can walk
		// again.
		Touch("OnCollisionEnter", Player, GameObject.Find("Broom"));
		Assert.False(MoveState.Instance.CanWalk);
		Assert.True(Player.rigidbody.velocity.y > 0f);
		Host.Run(1.6f);
		Assert.True(MoveState.Instance.CanWalk);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void FlyZipsAboutOnceTheCatIsFarAndDiesWhenSwatted()
	{
		EnterLevel(Scenes.House);
		NPC_AI fly = GameObject.Find("Fly").GetComponent<NPC_AI>();
		// Entering the Kitchen trigger wakes the fly in FreeRoam. Moving the cat far off to (20,
		// 0, -20) and waiting 1.1 s puts it in RandomRun.
		Touch("OnTriggerEnter", Player, GameObject.Find("Kitchen"));
		Host.Run(0.2f);
		Assert.True(fly.enabled && fly.state == NPC_AI.AiState.FreeRoam);
		Player.transform.position = new Vector3(20, 0, -20);
		Host.Run(1.1f);
		Assert.Equal(NPC_AI.AiState.RandomRun, fly.state);

		// A swat is a collision with the cat. The fly goes Dead, and its rigidbody stops being
		// kinematic, so physics moves it from then on.
		Touch("OnCollisionEnter", Player, fly.gameObject);
		Assert.True(fly.state == NPC_AI.AiState.Dead && !fly.rigidbody.isKinematic && Played("splat"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void FoodBowlInteractionUnlocksItsAchievement()
	{
		EnterLevel(Scenes.House);
		// Signed in to Google Play, as the boot does.
		GPGameServices.Instance.init();
		// RunUntil returns false if sign-in hasn't finished within 2 s of engine time, and the
		// test fails there before the interaction.
		Assert.True(Host.RunUntil(() => GPGameServices.Instance.isInited, 2f));

		Touch("OnTriggerEnter", Player, GameObject.Find("CatBowl"));
		Assert.True(Host.Send("GuiBindings", "interactionPressed"));
		Host.Run(2f);
		Assert.True(PrefsKeysInteractions.getInteractionFinished("CatBowl"));
		// Only the meal achievement unlocks; the fridge achievement is checked to make sure it
		// stays locked.
		Assert.True(GooglePlayManager.instance.GetAchievement(AchievementsAndroid.ID_EAT_THE_MEAL).unlocked);
		Assert.False(GooglePlayManager.instance.GetAchievement(AchievementsAndroid.ID_OPEN_THE_FRIDGE).unlocked);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BumpedTableWakesTheMiceOneIsCaughtForTheComboOneEscapesIntoItsHole()
	{
		EnterLevel(Scenes.House);
		GameObject mouse1 = GameObject.Find("Mouse1"), mouse2 = GameObject.Find("Mouse2"), table = GameObject.Find("Table");
		Touch("OnTriggerEnter", Player, GameObject.Find("UnderTable"));
		// Before the table is bumped, touching a mouse under the table does not catch it.
		Touch("OnCollisionEnter", Player, mouse1);
		Assert.NotNull(GameObject.Find("Mouse1"));

		// The bump makes the table non-kinematic and lifts it. Within 1.1 s the first mouse's AI
		// is on and the second is running.
		Touch("OnCollisionEnter", Player, table);
		Host.Run(1.1f);
		Assert.True(mouse1.GetComponent<NPC_AI>().enabled && mouse2.GetComponent<NPC_AI>().state == NPC_AI.AiState.Run);
		Assert.True(!table.rigidbody.isKinematic && table.rigidbody.velocity.y > 0f);
		Host.Run(3f);
		// No tip shows during the 3 s while the mice are loose.
		Assert.False(Shown("Tip"));

		Touch("OnCollisionEnter", Player, mouse1);
		Assert.True(Played("squeak"));
		Assert.Equal(300, PointController.Instance.Points);
		Assert.Equal(10, PrefsKeysMain.getGold());
		// The second mouse reaching MouseHole removes it. With the first already caught, both are
		// gone and the Mice controller's npcs list is empty.
		Touch("OnTriggerEnter", mouse2, GameObject.Find("MouseHole"));
		Assert.True(GameObject.Find("Mouse1") == null && GameObject.Find("Mouse2") == null);
		Assert.Empty(GameObject.Find("Mice").GetComponent<NPCController>().npcs);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PuppyCaughtRefusesTheCarrotEatsTheSausageAndSleeps()
	{
		EnterLevel(Scenes.House);
		GameObject puppy = GameObject.Find("Puppy"), bowl = GameObject.Find("PuppyBowl");
		NPC_AI ai = puppy.GetComponent<NPC_AI>();
		Assert.Equal(NPC_AI.AiState.FreeRoam, ai.state);
		// The bowl's collider is off until the puppy is caught, and it switches on with the catch,
		// so food only reaches a caught puppy.
		Assert.False(bowl.collider.enabled);

		Touch("OnCollisionEnter", Player, puppy);
		Assert.True(ai.state == NPC_AI.AiState.Idle && bowl.collider.enabled);
		Assert.Equal("i am hungry bring me some food", GameObject.Find("TipText").GetComponent<UILabel>().text);
		// Wrong food lets the puppy go: it roams again, the bowl's collider goes off and it
		// whimpers.
		Touch("OnTriggerEnter", GameObject.Find("Carrot"), bowl);
		Assert.True(ai.state == NPC_AI.AiState.FreeRoam && !bowl.collider.enabled && Played("whimper"));
		// Let go, it can't be caught again for 10 s.
		Touch("OnCollisionEnter", Player, puppy);
		Assert.Equal(NPC_AI.AiState.FreeRoam, ai.state);
		// 10.1 s is just past the 10 s during which it can't be caught.
		Host.Run(10.1f);
		Touch("OnCollisionEnter", Player, puppy);
		Assert.Equal(NPC_AI.AiState.Idle, ai.state);

		GameObject sausage = GameObject.Find("Sausage");
		// The sausage snaps to PuppyDish. Within 3.3 s it is eaten and the puppy sleeps, and one
		// more second lets the 1000 points arrive.
		Touch("OnTriggerEnter", sausage, bowl);
		Assert.Equal(NPC_AI.AiState.Normal, ai.state);
		Assert.True(sausage.transform.position == GameObject.Find("PuppyDish").transform.position);
		Host.Run(3.3f);
		Assert.True(Played("munch") && Played("snore") && puppy.animation.IsPlaying("sleep"));
		Assert.Null(GameObject.Find("Sausage"));
		Assert.True(Shown("InteractionButton"));
		Host.Run(1f);
		Assert.Equal(1000, PointController.Instance.Points);
		// Petted, it wakes and follows the cat.
		Assert.True(Host.Send("GuiBindings", "interactionPressed"));
		Host.Run(2f);
		Assert.True(ai.state == NPC_AI.AiState.Follow && ai.followStats.followObject == Player.transform);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PumpBlowsABalloonThatGrowsAndDriftsOffAndHoldsTen()
	{
		EnterLevel(Scenes.House);
		GameObject pump = GameObject.Find("BalloonPump");
		// The first contact spawns a Balloon clone under the pump at 0.003 scale and disables the
		// pump's collider. As a result, the second contact straight after adds no balloon and one
		// rigidbody remains.
		Touch("OnTriggerEnter", Player, pump);
		GameObject balloon = GameObject.Find("Balloon(Clone)");
		Assert.Equal(pump.transform, balloon.transform.parent);
		Assert.True(balloon.transform.localScale == Vector3.one * 0.003f && Played("pump") && !pump.collider.enabled);
		Touch("OnTriggerEnter", Player, pump);
		Assert.Single(pump.GetComponentsInChildren<Rigidbody>());
		// At 1.3 s the balloon plays pump. By 3.3 s the pump's collider is back on and the balloon
		// moves with a nonzero velocity.
		Host.Run(1.3f);
		Assert.True(balloon.animation.IsPlaying("pump"));
		Host.Run(2f);
		Assert.True(pump.collider.enabled && balloon.rigidbody.velocity != Vector3.zero);

		// The first balloon plus ten more pumps would make eleven, yet ten rigidbodies remain
		// under the pump, so ten is the most it keeps.
		for (int i = 0; i < 10; i++)
		{
			Touch("OnTriggerEnter", Player, pump);
			Host.Run(3.3f);
		}
		Assert.Equal(10, pump.GetComponentsInChildren<Rigidbody>().Length);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ShedKeyThrowsOffThePadlockAndOffersTheShed()
	{
		EnterLevel(Scenes.House);
		// Picking up the key destroys both it and the padlock and counts one ShedKey spawn event,
		// read with 0 as the second argument.
		Touch("OnTriggerEnter", Player, GameObject.Find("ShedKey"));
		Assert.True(GameObject.Find("ShedKey") == null && GameObject.Find("Padlock") == null);
		Assert.Equal(1, PrefsKeys.getSpawnEventCount("ShedKey", 0));
		Assert.True(Shown("InteractionButton"));

		// Using the shed removes ShedDoor, saves OpenShed as finished and pays 3 gems.
		Assert.True(Host.Send("GuiBindings", "interactionPressed"));
		Host.Run(2f);
		Assert.Null(GameObject.Find("ShedDoor"));
		Assert.True(PrefsKeysInteractions.getInteractionFinished("OpenShed"));
		Assert.Equal(3, PrefsKeysMain.getGems());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BedStartsTheNapAtOnceAndTheEyesCloseAndOpen()
	{
		EnterLevel(Scenes.House);
		// Contact alone starts the nap's cinematic, and no interaction button is offered.
		Touch("OnTriggerEnter", Player, GameObject.Find("Bed"));
		Assert.True(GameState.Instance.cinematicAcive);
		Assert.False(Shown("InteractionButton"));
		Host.Run(0.5f);
		Assert.True(Player.animation.IsPlaying("sleep") && GameObject.Find("UpperLid").animation.IsPlaying("close"));
		// 2.7 s after contact the cinematic is over: the lower lid plays open, Nap is saved and 10
		// gold are paid.
		Host.Run(2.2f);
		Assert.False(GameState.Instance.cinematicAcive);
		Assert.True(GameObject.Find("LowerLid").animation.IsPlaying("open"));
		Assert.True(PrefsKeysInteractions.getInteractionFinished("Nap"));
		Assert.Equal(10, PrefsKeysMain.getGold());
		Assert.Empty(Host.Exceptions);
	}
}
