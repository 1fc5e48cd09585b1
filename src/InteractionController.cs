using UnityEngine;

/// <summary>
/// The level's hub for interactions. An Interaction's trigger makes it the active one (its button
/// and starting text show); the interaction button starts it: the player stops, the level turns
/// cinematic and the interaction plays its sequence. stopActiveInteraction, called by the sequence's
/// end events, ends it and hands play back. It also gives the interaction scripts the player's
/// parts (transform, rigidbody, layer, interaction stats, animations, sounds).
/// </summary>
public class InteractionController : MonoBehaviour
{
	public enum InteractionType { scratch, eat, climb, MillaFlirt }

	private static InteractionController instance;

	/// <summary>
	/// The scene's controller, found on first use (interactions reach it from their Awake).
	/// </summary>
	public static InteractionController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<InteractionController>();
			}
			return instance;
		}
	}

	public GameflowController gameflow;
	public GameGUIController guiController;
	public MovementController moveController;

	/// <summary>
	/// The interaction the player stands in, or the one playing.
	/// </summary>
	public Interaction activeInteraction;
	private bool interactionPlaying;

	private Transform playerTransform;
	private Rigidbody playerRigidbody;
	private InteractionStats interactionStats;
	private InteractionAnimationManager interactionAnimationManager;
	private CharacterAnimationSounds characterAnimSounds;

	public Transform PlayerTransform
	{
		get { return playerTransform; }
	}

	public Rigidbody PlayerRigidbody
	{
		get { return playerRigidbody; }
	}

	/// <summary>
	/// The player's layer; before a player is set, the layer the level's triggers test.
	/// </summary>
	public int PlayerLayer
	{
		get { return playerTransform != null ? playerTransform.gameObject.layer : TimeChallengeActivator.playerLayerNumber; }
	}

	public InteractionStats InteractionStats
	{
		get { return interactionStats; }
	}

	public InteractionAnimationManager InteractionAnimationManager
	{
		get { return interactionAnimationManager; }
	}

	public CharacterAnimationSounds CharacterAnimSounds
	{
		get { return characterAnimSounds; }
	}

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	public void setPlayerObject(GameObject player)
	{
		playerTransform = player.transform;
		playerRigidbody = player.rigidbody;
		interactionStats = player.GetComponent<InteractionStats>();
		interactionAnimationManager = player.GetComponent<InteractionAnimationManager>();
		characterAnimSounds = player.GetComponent<CharacterAnimationSounds>();
	}

	/// <summary>
	/// False without a player or for an interaction the character cannot do.
	/// </summary>
	public bool getIfInteractionAvailable(InteractionType type)
	{
		return interactionStats != null && interactionStats.checkIfInteractionAvailable(type);
	}

	/// <summary>
	/// Ignored while one plays, and for what the character cannot do unless it starts by itself.
	/// One set to start automatically starts at once; otherwise its button shows when
	/// showButton, with its starting text.
	/// </summary>
	public void setActiveInteraction(Interaction interaction, bool showButton)
	{
		if (interactionPlaying || interaction == null)
		{
			return;
		}
		if (!interaction.startAutomatically && !getIfInteractionAvailable(interaction.type))
		{
			return;
		}
		activeInteraction = interaction;
		if (interaction.startAutomatically)
		{
			startActiveInteraction();
			return;
		}
		if (showButton)
		{
			guiController.showInteractionButton(true);
		}
		showText(interaction.startingText, interaction.tipInsteadOfStartingText, interaction.startingTextColor);
	}

	/// <summary>
	/// Leaving an interaction's trigger clears it, unless it is playing or another is active.
	/// </summary>
	public void desactivateInteraction(Interaction interaction)
	{
		if (interactionPlaying || interaction != activeInteraction)
		{
			return;
		}
		activeInteraction = null;
		guiController.showInteractionButton(false);
	}

	/// <summary>
	/// The interaction button: nothing without an active interaction, during one, or while paused.
	/// </summary>
	public void startActiveInteraction()
	{
		if (activeInteraction == null || interactionPlaying || GameState.Instance.pausedGame)
		{
			return;
		}
		interactionPlaying = true;
		guiController.showInteractionButton(false);
		moveController.endMove(Vector2.zero);
		if (activeInteraction.changesStateToCinematic)
		{
			GameState.Instance.cinematicAcive = true;
		}
		if (activeInteraction.freezePlayersRigidbody && playerRigidbody != null)
		{
			playerRigidbody.velocity = Vector3.zero;
			playerRigidbody.constraints = RigidbodyConstraints.FreezeAll;
		}
		if (interactionAnimationManager != null)
		{
			interactionAnimationManager.startInteraction();
		}
		activeInteraction.startInteraction();
	}

	/// <summary>
	/// Ends the active interaction: play resumes, the interaction pays and saves (endInteraction)
	/// and counts as done once, its trigger is live again and its completed text shows.
	/// </summary>
	public void stopActiveInteraction()
	{
		Interaction interaction = activeInteraction;
		if (interaction == null)
		{
			return;
		}
		GameState.Instance.cinematicAcive = false;
		interaction.endInteraction();
		interaction.isFirstTime = false;
		if (interaction.collider != null)
		{
			interaction.collider.enabled = true;
		}
		interactionPlaying = false;
		activeInteraction = null;
		showText(interaction.completedText, interaction.tipInsteadOfCompletedText, interaction.completedTextColor);
	}

	void showText(string key, bool asTip, Color color)
	{
		if (string.IsNullOrEmpty(key))
		{
			return;
		}
		if (asTip)
		{
			guiController.showTip(false, true, Localization.Get(key), 5f);
		}
		else
		{
			guiController.showCompletedComboLabel(Localization.Get(key), color);
		}
	}

	public static void SendCustomMessage(GameObject receiver, string methodName, GameObject sender)
	{
		StaticHelpers.SendCustomMessage(receiver, methodName, sender);
	}
}
