/*
 * Switches an NPC_AI to a preset state and can also move it to a set spot and play a sound. When
 * no AI is assigned, it targets the NPC_AI on whatever object last fired the CustomTrigger on this
 * object. That borrowed reference is cleared afterwards, so each call looks it up again.
 */
using UnityEngine;

public class InvokeStateChange : MonoBehaviour {

	public NPC_AI aiToChange;
	public NPC_AI.AiState newState;

	public bool playSound;
	public AudioClip clip;

	public bool reloateAI;
	public Transform placeToRelocate;
	
	private CustomTrigger triggerThatCalled;

	// Use this for initialization
	void Start () {

		triggerThatCalled = gameObject.GetComponent<CustomTrigger>();
	}

	public void changeState()
	{
		bool autoNullAI = false;

		if(aiToChange == null && triggerThatCalled != null && triggerThatCalled.ObjectThatTriggered != null)
		{
			NPC_AI testAi = triggerThatCalled.ObjectThatTriggered.GetComponent<NPC_AI>();

			if(testAi)
			{
				aiToChange = testAi;
				autoNullAI = true;
			}
		}

		// The AI is left alone while its object is inactive in the hierarchy.
		if(aiToChange != null && aiToChange.gameObject.activeInHierarchy)
		{
			aiToChange.changeState(newState);

			if(reloateAI && placeToRelocate != null)
			{
				aiToChange.transform.position = placeToRelocate.position;
			}
		}

		// The sound plays whether or not any AI was changed.
		if(playSound)
		{
			SoundManager.PlayCappedSFX(clip, GAMESounds.CAPPED_ID, SoundManager.Instance.volumeSFX, SoundManager.Instance.pitchSFX, transform.position); 
		}

		// Only a borrowed AI is cleared. An AI assigned in the inspector is kept.
		if(autoNullAI)
		{
			aiToChange = null;
		}
	}

	public void changeAIStatePublic()
	{
		changeState();
	}
}
