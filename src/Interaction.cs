/*
 * A trigger volume that registers itself with InteractionController as the active interaction when
 * the player's layer enters, and withdraws when it leaves. startInteraction optionally switches to
 * the cinematic camera, positions the player and parents them under playerHandle, disables this
 * collider, and then either plays the USSequencer or stops the active interaction at once.
 * endInteraction undoes the camera and parenting, gives first-time or repeat rewards and points,
 * saves completion and destroys objectToDisappear. Completion state lives in PrefsKeysInteractions
 * under prefsID, and per level when isLevelExlusive is set. It is loaded in Awake into isFirstTime
 * and completedCount. Shader swaps are re-evaluated on each level-set event and on enable.
 */
using UnityEngine;
using WellFired;

public class Interaction : MonoBehaviour {
	
	public InteractionController.InteractionType type;
	
	public RewardData rewardFirstTime;
	public RewardData rewardNextTime;
	
	public bool cinematicFirstTime = true;
	public bool cinematicNextTime= false;
	public bool changesStateToCinematic = true;
	
	public bool savePrefsOnStart = false;
	public bool saveToPrefs = true;
	public string prefsID = "";
	
	public bool isLevelExlusive;
	
	public string startingText;
	public string completedText;
	
	public bool tipInsteadOfStartingText = false;	
	public bool tipInsteadOfCompletedText = false;
	
	public Color startingTextColor = Color.red;
	public Color completedTextColor = Color.red;	
	
	public GameObject objectToDisappear;
	public bool disappearWhenFinished = true;
	public float reappearAfterTime = 0;
	
	public Transform cameraHandle;
	public Transform playerHandle;
	public Transform finalPosition;
	
	public bool freezePlayersRigidbody = true;
	
	public bool isFirstTime;	
	public bool positionCinematicCamera = true;
	public bool positionAroundPlayer;	
	public bool positionPlayerHandle = true;
	public bool positionCameraHandle = true;
	public bool usePlayersInteractionHandleIfPositioning = true;
	
	public int completedCount = 0;	
	
	public float timeToEndSequence = 1.0f;
	
	public USSequencer sequence;
	private bool useSequence = true;
	
	public float fractionCompleted = 0;

	public bool givePartialResourcesFirstTime = false;
	public bool givePartialResourcesNextTime = false;
	public int partialPoints = 100;
	
	public int pointsForCompletion = 0;
	
	public bool sendMessageOnStart = false;
	public GameObject objectToCallOnStart;
	public string methodName;
	
	public bool startAutomatically = false;
	public bool ignoreCollision = false;
	
	public SwapShaderController swapShaderController;
	
	public bool revertShaderOnStart = true;
	public bool revertShaderOnEnd = false;

	public bool triggerAchievement;
	public AchievementsController.AchievementId achievementId;
	
	void Awake()
	{
		// isFirstTime defaults to true and is only overwritten from prefs when saveToPrefs is set.
		isFirstTime = true;
			
		if(prefsID == null || prefsID == "")
		{
			// An empty id falls back to the type's enum name. Two interactions of the same type
			// with no id therefore read and write the same keys.
			prefsID = type.ToString();
		}
		
		if(saveToPrefs)
		{
			if(isLevelExlusive)
			{
				isFirstTime = !PrefsKeysInteractions.getInteractionFinished(prefsID, Levels.Instance.getActiveLevel());
				completedCount = PrefsKeysInteractions.getCompletedCount(prefsID, Levels.Instance.getActiveLevel());
			}
			else
			{
				isFirstTime = !PrefsKeysInteractions.getInteractionFinished(prefsID);
				completedCount = PrefsKeysInteractions.getCompletedCount(prefsID);
			}
		}		
		
		// Hooks onLevelSet to the gameflow event, so the shader swap check below reruns each time
		// a level is set.
		InteractionController.Instance.gameflow.onLevelSet += onLevelSet;
	}
	
	void Start()
	{
		useSequence = true;
		
		if(sequence == null)
		{
			// If no sequencer was assigned, the first one found on this object or its children is
			// used.
			sequence = gameObject.GetComponentInChildren<USSequencer>();
		}

		if(swapShaderController == null)
		{
			swapShaderController = GetComponent<SwapShaderController>();
		}
	}
	
	public void startInteraction()
	{
		// useSequence is set true only in Start. Once a missing sequence turns it off here, it
		// stays off for this component.
		if(sequence == null)
		{
			useSequence = false;
		}
		
		if(useSequence)
		{
			// && binds tighter than ||. The cinematic camera is used when this is the first time
			// with cinematicFirstTime set, or a repeat with cinematicNextTime set.
			if(isFirstTime && cinematicFirstTime || !isFirstTime && cinematicNextTime)
			{
				InteractionController.Instance.moveController.camController.toggleCinematic(true, positionCinematicCamera);
				
				if(positionCameraHandle)
				{
					// Copying the cinematic camera's current pose into cameraHandle before
					// targeting it means the camera starts from where it already is.
					cameraHandle.position = InteractionController.Instance.moveController.camController.cameraCinematic.transform.position;
					cameraHandle.rotation = InteractionController.Instance.moveController.camController.cameraCinematic.transform.rotation;
				}
				
				InteractionController.Instance.moveController.camController.setCinematicTarget(cameraHandle);	
			}
			
			// There are three exclusive modes. The first moves this interaction onto the player,
			// or onto the player's interaction handle. The second moves playerHandle onto the
			// player. The third snaps the player onto playerHandle when one exists.
			if(positionAroundPlayer)
			{
				Transform goToUse = InteractionController.Instance.PlayerTransform;
				
				if(usePlayersInteractionHandleIfPositioning)
				{
					goToUse = InteractionController.Instance.InteractionStats.interactionHandle;
				}
				
				transform.position = goToUse.position;
				transform.rotation = goToUse.rotation;
			}
			else if(positionPlayerHandle)
			{
				playerHandle.position = InteractionController.Instance.PlayerTransform.position;
				playerHandle.rotation = InteractionController.Instance.PlayerTransform.rotation;
			}
			else if(playerHandle != null)
			{
				InteractionController.Instance.PlayerTransform.position = playerHandle.position;
				InteractionController.Instance.PlayerTransform.rotation = playerHandle.rotation;
			}
			
			if(playerHandle != null)
			{
				// With the player parented to playerHandle, moving the handle carries the player
				// along. endInteraction clears the parent again.
				InteractionController.Instance.PlayerTransform.parent = playerHandle;
			}
			
		}
		
		// Disabling this collider stops further OnTriggerEnter and OnTriggerExit calls from it
		// while the interaction runs.
		collider.enabled = false;
		
		if(revertShaderOnStart && swapShaderController != null)
		{
			swapShaderController.RevertAll();
		}
		
		// Together with the check in endInteraction, savePrefsOnStart decides which of the two
		// calls saves completion, so it is saved once per start and end pair when saveToPrefs is
		// set.
		if(saveToPrefs && savePrefsOnStart)
		{
			saveFinishedToPrefs();
		}
		
		if(sendMessageOnStart)
		{
			InteractionController.SendCustomMessage(objectToCallOnStart, methodName, gameObject);
		}
		
		if(useSequence)
		{
			sequence.Play();
		}
		else
		{
			// With no sequence, there is nothing to play, so the controller is told to stop the
			// active interaction straight away.
			InteractionController.Instance.stopActiveInteraction();
		}
	}
	
	public void endInteraction()
	{		
		if(freezePlayersRigidbody)
		{
			// Assigning the constraints replaces all previous ones. Only rotation stays frozen,
			// and any position constraints are cleared.
			InteractionController.Instance.PlayerRigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		}
		
		if(InteractionController.Instance.moveController.camController.cameraCinematicActive)
		{
			InteractionController.Instance.moveController.camController.toggleCinematic(false, true);
		}
		 
		if(isFirstTime)
		{
			if(rewardFirstTime != null)
			{
				GameplayResources.Instance.addReward(rewardFirstTime, PrefsKeysMain.ResourcesSource.Interaction, true, true);
			}
		}
		else
		{
			if(rewardNextTime != null)
			{
				GameplayResources.Instance.addReward(rewardNextTime, PrefsKeysMain.ResourcesSource.Interaction, true, false);
			}
		}
		
		if(pointsForCompletion > 0)
		{
			PointController.Instance.addPoints(pointsForCompletion, false);
		}
		
		if(saveToPrefs && !savePrefsOnStart)
		{
			saveFinishedToPrefs();		
		}
		
		if(objectToDisappear != null)
		{
			if(reappearAfterTime > 0)
			{
				Destroy(objectToDisappear);
			}
			else
			{
				Destroy(objectToDisappear);
			}
		}

		if(type == InteractionController.InteractionType.MillaFlirt)
		{
			InteractionController.Instance.gameflow.actualGameStart();
		}
		
		if(revertShaderOnEnd && swapShaderController != null)
		{
			swapShaderController.RevertAll();
		}
		
		if(triggerAchievement)
		{
			AchievementsController.Instance.SubmitAchievement(100.0f, achievementId);
		}
		
		InteractionController.Instance.PlayerTransform.parent = null;
		
		// Only the yaw is kept, so the player stands upright again: euler angles (10, 90, 5)
		// become (0, 90, 0).
		Vector3 euler = InteractionController.Instance.PlayerTransform.rotation.eulerAngles;
		euler.x = 0;
		euler.z = 0;
		InteractionController.Instance.PlayerTransform.rotation = Quaternion.Euler(euler);
		
		// Sends a zero move input through MovementController.tryToMove. That call applies it only
		// when no cinematic is active and the move state is Walk or Climb.
		InteractionController.Instance.moveController.tryToMove(Vector2.zero);
	}
	
	void saveFinishedToPrefs()
	{	
		// The count is raised before writing, so the stored value includes this completion.
		completedCount ++;
		
		string savedPrefID = prefsID;
		
		// This string is used in the analytics report when Levels has no active level.
		string levelID = "unknown_level_error";
		LevelParams actualLevel = Levels.Instance.getActiveLevel();
		
		if(actualLevel != null)
		{
			levelID = actualLevel.makeString();
		}
		
		if(isLevelExlusive)
		{
			// Only the analytics id gets the level string appended. The prefs calls below receive
			// the plain prefsID together with the level object.
			savedPrefID += levelID;
			PrefsKeysInteractions.setInteractionFinished(prefsID, true, actualLevel);
			PrefsKeysInteractions.setCompletedCount(prefsID, completedCount, actualLevel);
		}
		else
		{
			PrefsKeysInteractions.setInteractionFinished(prefsID, true);
			PrefsKeysInteractions.setCompletedCount(prefsID, completedCount);
		}
		
		AnalyticsController.reportInteractionCompleted(savedPrefID, levelID);
	}

	public int getPartialGold()
	{
		RewardData reward;
		int goldToSend = 0;
		
		if(isFirstTime)
		{
			// Partial gold is given only if the flag for the current phase, first time or repeat,
			// is set. Otherwise the result is 0.
			if(!givePartialResourcesFirstTime) return 0;
			reward = rewardFirstTime;
		}
		else
		{
			if(!givePartialResourcesNextTime) return 0;
			reward = rewardNextTime;
		}
		
		if(reward.type == RewardData.RewardType.Money)
		{
			if(reward.resourcesRandom)
			{			
				// Random.Range with int arguments excludes the maximum, so the +1 makes gold
				// inclusive. With minGold 5 and gold 10, the result is 5 to 10.
				goldToSend = Random.Range((int) reward.minGold, ((int) reward.gold + 1));
			}
			else
			{
				goldToSend = reward.gold;
			}
		}
		
		return goldToSend;
	}
	
	public int getPartialGems()
	{
		RewardData reward;
		int gemsToSend = 0;		
		
		if(isFirstTime)
		{
			if(!givePartialResourcesFirstTime) return 0;
			reward = rewardFirstTime;
		}
		else
		{
			if(!givePartialResourcesNextTime) return 0;
			reward = rewardNextTime;
		}
		
		// Gems, like gold, come only from rewards of type Money. Other reward types give 0.
		if(reward.type == RewardData.RewardType.Money)
		{
			if(reward.resourcesRandom)
			{			
				gemsToSend = Random.Range((int) reward.minGems, ((int) reward.gems + 1));
			}
			else
			{
				gemsToSend = reward.gems;
			}
		}
		
		return gemsToSend;
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(ignoreCollision) return;
		
		int layer = col.gameObject.layer;
		// This is an exact layer number comparison, not a mask test.
		if(layer == InteractionController.Instance.PlayerLayer)
		{
			activateInteraction();
		}
	}
	
	public void activateInteraction()
	{
		InteractionController.Instance.setActiveInteraction(this, true);
	}
	
	void OnTriggerExit(Collider col)
	{
		if(ignoreCollision) return;
		
		int layer = col.gameObject.layer;
		if(layer == InteractionController.Instance.PlayerLayer)
		{
			InteractionController.Instance.desactivateInteraction(this);
		}
	}
	
	void OnEnable()
	{
		if(swapShaderController != null)
		{
			if(swapShaderController.swapOnEnable)
			{
				// The same check as a level-set event runs whenever the component is enabled, if
				// the swap controller asks for it.
				onLevelSet();
			}
		}
	}
	
	void onLevelSet()
	{
		StaticHelpers.Log("Interaction.OnlevelSet ------------------------------------------------------------- !!!! ---------- "+gameObject.name);
		if(swapShaderController != null)
		{
			// Shaders are swapped when this is still the first time or the controller does not
			// restrict swapping to once. In either case the controller must also report this type
			// as available.
			if(isFirstTime || !swapShaderController.swapOnce)
			{
				if(InteractionController.Instance.getIfInteractionAvailable(type))
				{
					swapShaderController.SwapAll();
				}
			}
		}
	}
}
