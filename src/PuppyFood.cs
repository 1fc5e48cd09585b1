/*
 * Runs a small feed-the-puppy quest. Catching the puppy (catFound) freezes it and asks for food.
 * Wrong food sets it free again and hints at meat. Correct food places the food, then plays an
 * eating sound, and shortly after puts the puppy to sleep, activates an interaction and awards
 * points. Each step starts with CancelInvoke, so timed tips and steps left over from an earlier
 * stage never fire late.
 */
using UnityEngine;

public class PuppyFood : MonoBehaviour {

	private ToggleTrigger triggerToggle;
	private NPC_AI ai;

	private CustomCollision customCol;

	public string wrongFoodString;
	public AudioClip wrongFoodAudio;
	public AudioClip eatSound;
	public AudioClip sleepSound;

	public Interaction interactionToUse;

	private Rigidbody foodRigidbody;

	public Transform foodLocation;

	private string catCollisionString = Localization.Get("i am hungry bring me some food");

	private string puppyTip = Localization.Get("catch the puppy");
	private string foodTip = Localization.Get("bring some food for the puppy he is hungry");
	private string foodTipMeat = Localization.Get("puppy likes meat bring him some sausage or steak");

	private bool rabitShown = false;
	
	// Use this for initialization
	void Start () {

		ai = gameObject.GetComponent<NPC_AI>();
		triggerToggle = gameObject.GetComponent<ToggleTrigger>();

		customCol = gameObject.GetComponent<CustomCollision>();

		// The first catch-the-puppy hint comes 60 to 180 seconds after start, and only while the
		// interaction is on its first run.
		if(interactionToUse != null && interactionToUse.isFirstTime )
		{
			Invoke("showPuppyTip", 60.0f + Random.value * 120.0f);
		}
	
		rabitShown = false;
	}

	public void catFound()
	{
		if(customCol != null)
		{
			customCol.isActive = false;
		}
		InteractionController.Instance.guiController.showTip(false, true, catCollisionString, 5.0f);

		triggerToggle.triggerOn();
		ai.changeState(NPC_AI.AiState.Idle);
		rigidbody.isKinematic = true;
		// Cancels every pending invoke on this component, including the delayed puppy tip. Then it
		// schedules the food hint 10 to 30 seconds later.
		CancelInvoke();

		Invoke("showFoodTip", 10.0f + Random.value * 20.0f);
	}

	void reenablePuppyCollision()
	{
		if(customCol != null)
		{
			customCol.isActive = true;
		}
	}

	public void showPuppyTip()
	{
		InteractionController.Instance.guiController.showTip(false, true, puppyTip, 7.0f);
	}

	public void showFoodTip()
	{
		InteractionController.Instance.guiController.showTip(false, true, foodTip, 5.0f);
	}

	public void showFoodTipMeat()
	{
		InteractionController.Instance.guiController.showTip(false, true, foodTipMeat, 5.0f);
	}
	
	public void wrongFood()
	{
		CancelInvoke();

		triggerToggle.triggerOff();
		rigidbody.isKinematic = false;
		ai.changeState(NPC_AI.AiState.FreeRoam);

		if(wrongFoodAudio != null)
		{
			SoundManager.PlayCappedSFX(wrongFoodAudio, GAMESounds.CAPPED_ID, SoundManager.Instance.volumeSFX, SoundManager.Instance.pitchSFX, transform.position); 
		}

		// The meat hint follows in 4 to 10 seconds. The puppy can be caught again by collision
		// only after 10 seconds.
		Invoke("showFoodTipMeat", 4.0f + Random.value * 6.0f);
		Invoke("reenablePuppyCollision", 10.0f);
	}
	
	public void correctFood(GameObject paramz)
	{
		CancelInvoke();

		if(paramz != null)
		{
			if(foodLocation != null)
			{
				// The food snaps to foodLocation, or to the puppy itself when no location is set.
				// Its rigidbody is made kinematic so it stays put.
				paramz.transform.position = foodLocation.position;
			}
			else
			{
				paramz.transform.position = transform.position;
			}

			foodRigidbody = paramz.rigidbody;

			if(foodRigidbody != null)
			{
				foodRigidbody.isKinematic = true;
			}
		}

		triggerToggle.triggerOff();
		ai.changeState(NPC_AI.AiState.Normal);

		// The eating sound comes 1 second after feeding and the sleep step at 3.2 seconds. Both
		// are cancelled if another food call arrives first.
		Invoke("playEatSound", 1.0f);
		Invoke ("changeToSleep", 3.2f);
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
		PointController.Instance.addComboFinishedPoints(1000, "Puppy fed !", Color.red,
		                                                               false);
	}

	public void changeToSleep()
	{
		//sleep
		if(foodRigidbody != null)
		{
			// The food's rigidbody is stored only by correctFood. If sleep is reached any other
			// way, no food is destroyed.
			Destroy(foodRigidbody.gameObject);
		}

		ai.normalStats.useAlternateAnimation = true;
		ai.normalStats.audio.playAudio = true;
		ai.changeState(NPC_AI.AiState.Normal);

		interactionToUse.activateInteraction();

		rigidbody.isKinematic = true;

		// Points arrive 1 second after the puppy falls asleep. Collision stays off, so the puppy
		// cannot be caught again.
		Invoke("addPoints", 1.0f);

		if(customCol != null)
		{
			customCol.isActive = false;
		}
	}
}
