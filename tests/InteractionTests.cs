using UnityEngine;
using Xunit;

/// <summary>
/// The House's interactions, its bulldog, its quest and a tip, entered as the level chooser
/// enters the level.
/// </summary>
public class InteractionTests : GameTest
{
	static GameObject Player { get { return GameObject.Find("Player"); } }

	static void EnterHouse()
	{
		// A returning player: on a first launch the first level runs its tutorial before play (LevelTests).
		PrefsKeysMain.setFirstLaunch(false);
		GameState.MultiplayerMode = false;
		new GameObject("Levels").AddComponent<Levels>();
		Scenes.FillLevelCatalogue(Levels.Instance);
		Levels.Instance.loadDataFromPrefs();
		Levels.Instance.loadLevel(Scenes.House, true, false);
		Host.Step();
		Assert.True(Host.RunUntil(() => Player != null && GameState.Instance.activeMainGameplay, 15f));
		Host.Run(0.5f);
	}

	/// <summary>
	/// A contact as Unity reports it: each side hears of the other.
	/// </summary>
	static void Touch(string message, GameObject a, GameObject b)
	{
		a.SendMessage(message, message.StartsWith("OnTrigger") ? (object)b.collider : new Collision { collider = b.collider }, SendMessageOptions.DontRequireReceiver);
		b.SendMessage(message, message.StartsWith("OnTrigger") ? (object)a.collider : new Collision { collider = a.collider }, SendMessageOptions.DontRequireReceiver);
		Host.Step();
	}

	static bool Shown(string name)
	{
		foreach (PanelAnimationInfo p in Object.FindObjectsOfType<PanelAnimationInfo>())
			if (p.name == name)
				return true;
		return false;
	}

	static bool Played(string clip)
	{
		return SoundManager.Instance.playedSFX.Contains(clip);
	}

	[Fact]
	public void ScratchingPostCutscenePlaysToTheEndAndSavesItsReward()
	{
		EnterHouse();
		GameObject post = GameObject.Find("ScratchPost");
		Touch("OnTriggerEnter", Player, post);
		Assert.True(Shown("InteractionButton"));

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
		Assert.True(PrefsKeysInteractions.getInteractionFinished("ScratchPost"));
		Assert.Equal(1, PrefsKeysInteractions.getCompletedCount("ScratchPost"));
		// The reward (20 gold, 2 gems) on top of what dripped while scratching: 20 gold over 2 s
		// comes in batches at least 1 s apart (11 at 1.1 s, the next batch falls after the end).
		Assert.Equal(31, PrefsKeysMain.getGold());
		Assert.Equal(2, PrefsKeysMain.getGems());
		// Free play shows the last award; the total also counts the 50 points dripped in batches of
		// 6 every 0.24 s (8 batches in 2 s; a ninth would pass 50).
		Assert.Equal(100, PointController.Instance.Points);
		Assert.Equal(148, PrefsKeys.getTotalPointsFreePlay(0));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BulldogWakesChasesTheCatKnocksItAwayAndIdlesAgain()
	{
		EnterHouse();
		GameObject dog = GameObject.Find("Bulldog");
		NPC_AI ai = dog.GetComponent<NPC_AI>();
		Assert.False(ai.enabled);

		Touch("OnTriggerEnter", Player, GameObject.Find("DogYard"));
		Host.Run(0.2f);
		Assert.True(ai.enabled);
		Assert.Equal(NPC_AI.AiState.Idle, ai.state);

		Player.transform.position = dog.transform.position + new Vector3(3, 0, 0);
		Host.Run(0.6f);
		Assert.Equal(NPC_AI.AiState.Chase, ai.state);
		Assert.True(dog.animation.IsPlaying("run") && Played("bark"));

		Player.transform.position = dog.transform.position + new Vector3(0.5f, 0, 0);
		Host.Step();
		Assert.Equal(NPC_AI.AiState.Idle, ai.state);
		Assert.True(Player.rigidbody.velocity.x > 0f);
		Assert.False(MoveState.Instance.CanWalk);
		Player.transform.position = dog.transform.position + new Vector3(10, 0, 0);
		Host.Run(1.1f);
		Assert.True(MoveState.Instance.CanWalk);
		Assert.Equal(NPC_AI.AiState.Idle, ai.state);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BulldogQuestFromWrongFoodToTheKey()
	{
		EnterHouse();
		GameObject dog = GameObject.Find("Bulldog");
		NPC_AI ai = dog.GetComponent<NPC_AI>();
		Touch("OnTriggerEnter", Player, GameObject.Find("DogYard"));

		Touch("OnCollisionEnter", Player, dog);
		Assert.True(Played("growl"));
		Host.Run(10.5f);
		Assert.Equal("the bulldog only eats meat", GameObject.Find("TipText").GetComponent<UILabel>().text);

		GameObject meat = GameObject.Find("Meat");
		Touch("OnTriggerEnter", meat, GameObject.Find("DogBowl"));
		Assert.Equal(NPC_AI.AiState.Chase, ai.state);
		Assert.Equal(meat.transform, ai.player);
		Assert.True(meat.transform.position == GameObject.Find("DogDish").transform.position);
		Assert.False(GameObject.Find("DogBowl").collider.enabled);
		Host.Run(5.1f);
		Assert.True(Played("chomp"));
		Assert.Null(GameObject.Find("Meat"));
		Assert.Equal(NPC_AI.AiState.Normal, ai.state);
		Assert.True(Shown("InteractionButton"));

		Assert.True(Host.Send("GuiBindings", "interactionPressed"));
		Host.Run(2f);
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
		EnterHouse();
		GameObject sofa = GameObject.Find("SofaTip");
		Touch("OnTriggerEnter", Player, sofa);
		Host.Run(0.5f);
		Assert.True(Shown("Tip") && Shown("TipOk"));
		Assert.Equal("the sofa is great for scratching", GameObject.Find("TipText").GetComponent<UILabel>().text);

		Assert.True(Host.Send(Object.FindObjectOfType<GameGUIController>().tipPopup.name, "tipYesPressed"));
		Host.Run(0.5f);
		Assert.False(Shown("Tip"));
		sofa.GetComponent<TipInvoke>().invokeTip();
		Host.Run(0.5f);
		Assert.False(Shown("Tip"));
		Assert.Empty(Host.Exceptions);
	}
}
