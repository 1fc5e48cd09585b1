/*
 * Runs a feeding puzzle for an NPC on this object. Start schedules a first tip only while the use
 * interaction is still on its first time. wrongFood plays a sound and restarts a shorter tip
 * timer. correctFood cancels every timer, snaps the food into place, shuts the triggers, destroys
 * the listed objects and sets the NPC to Chase with the food as its target. After that, timed
 * Invokes play the eating sound at 2.5 s and call changeToSleep at 5 s. changeToSleep removes the
 * food, returns the NPC to Normal and activates either the key interaction or the use interaction.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulldogFood : MonoBehaviour 
{
	ToggleTrigger triggerToggle;
	NPC_AI ai;
	CustomCollision customCol;
	
	public string wrongFoodString;
	public string firstTipString;
	public AudioClip wrongFoodAudio;
	public AudioClip eatSound;
	public AudioClip sleepSound;
	public Interaction interactionToUse;
	public Interaction interactionKey;
	
	private Rigidbody foodRigidbody;	
	public Transform foodLocation;
	public Transform chasingGoto;

	public RandomSpawner keySpawner;

	public List<GameObject> objectsToDestroyOnFood;
	
	void Start () 
	{
		ai = gameObject.GetComponent<NPC_AI>();
		triggerToggle = gameObject.GetComponent<ToggleTrigger>();
		customCol = gameObject.GetComponent<CustomCollision>();
		
		if(interactionToUse != null)
		{
			if(interactionToUse.isFirstTime)
			{
				// The delay is between 60 and 180 seconds, because Random.value lies in [0,1].
				Invoke("showFirstTip", (60.0f + (Random.value * 120.0f)));
			}
		}
	}

	public void showFirstTip()
	{
		InteractionController.Instance.guiController.showTip(false, true, Localization.Get(firstTipString), 7.0f);
	}

	public void showFoodTipMeat()
	{
		InteractionController.Instance.guiController.showTip(false, true, Localization.Get(wrongFoodString), 5.0f);
	}

	public void wrongFood()
	{
		// Both tip timers are cleared so that only the timer restarted below stays pending.
		// Repeated wrong food keeps pushing the tip back.
		CancelInvoke("showFoodTipMeat");
		CancelInvoke("showFirstTip");
		
		if(wrongFoodAudio != null)
		{
			SoundManager.PlayCappedSFX(wrongFoodAudio, GAMESounds.CAPPED_ID, SoundManager.Instance.volumeSFX, SoundManager.Instance.pitchSFX, transform.position);
		}
		
		// The meat tip comes 4 to 10 seconds after the latest wrong food.
		Invoke("showFoodTipMeat", (4.0f + (Random.value * 6.0f)));
	}
	
	public void correctFood(GameObject paramz)
	{
		// Cancels every pending invoke on this component, including the first and meat tips.
		CancelInvoke();
		
		if(paramz != null)
		{
			if(foodLocation != null)
			{
				paramz.transform.position = foodLocation.position;
			}
			
			// The rigidbody is kept in a field because changeFoodToCinematic and changeToSleep run
			// later through Invoke and have no parameter.
			foodRigidbody = paramz.rigidbody;
			
			if(foodRigidbody != null)
			{	
				foodRigidbody.velocity = Vector3.zero;
				// Velocity is zeroed now, and the body is made kinematic half a second later by
				// changeFoodToCinematic.
				Invoke("changeFoodToCinematic", 0.5f);
			}
			
			triggerToggle.triggerOff();
			
			if(objectsToDestroyOnFood != null && objectsToDestroyOnFood.Count > 0)
			{
				for(int i = 0; i < objectsToDestroyOnFood.Count; i ++)
				{
					if(objectsToDestroyOnFood[i] != null)
					{
						Destroy(objectsToDestroyOnFood[i]);
					}
				}
			}

			// The food's transform is assigned as the NPC's player reference before switching it
			// to Chase.
			ai.player = paramz.transform;
			
			if(customCol != null)
			{
				customCol.isActive = false;
			}
			
			ai.changeState(NPC_AI.AiState.Chase);
			Invoke("playEatSound", 2.5f);
			// The timeline is measured from correctFood: the eating sound plays at 2.5 s and
			// changeToSleep runs at 5 s.
			Invoke("changeToSleep", 5.0f);
		}
	}
	
	void changeFoodToCinematic()
	{
		if(foodRigidbody != null)
		{
			foodRigidbody.isKinematic = true;
		}
	}
	
	void playEatSound()
	{
		if(eatSound != null)
		{
			SoundManager.PlayCappedSFX(eatSound, GAMESounds.CAPPED_ID, SoundManager.Instance.volumeSFX, SoundManager.Instance.pitchSFX, transform.position);
		}
	}
	
	public void addPoints()
	{
		PointController.Instance.addComboFinishedPoints(1000, "Get that key !", Color.red, false);
	}
	
	public void changeToSleep()
	{
		if(foodRigidbody != null)
		{
			// This destroys the whole food object held since correctFood, not only its rigidbody.
			Destroy(foodRigidbody.gameObject);
		}
		
		ai.changeState(NPC_AI.AiState.Normal);
		
		// If the spawner reports its primary spawn, the key interaction is activated; otherwise
		// the use interaction is activated again.
		if(keySpawner.HasSpawnedPrimary)
		{
			interactionKey.activateInteraction();
		}
		else
		{
			interactionToUse.activateInteraction();
		}

		if(customCol != null)
		{
			customCol.isActive = false;
		}
	}
}
