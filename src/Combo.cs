/*
 * Tracks a chain of hits on objects and turns it into a combo. Each objectHit raises a counter and
 * restarts a ResetCombo timer of maxTimeBetweenHits, so a pause longer than that clears the chain.
 * Once requiredItems hits land, completeCombo awards scaled bonus points through PointController
 * and grants a first-time or repeat reward. It then notifies receivers, cancels the combo's tip
 * and reverts swapped shaders. Whether the combo was ever finished is stored through
 * PrefsKeysCombo, optionally per level. That stored flag decides the reward, the tip cancel in
 * Start and the shader swap on level set.
 */
using UnityEngine;

public class Combo : MonoBehaviour, ResetObjectInterface {

	public string comboName;
	public string comboID;
	public bool levelUniqueID;

	public string partialName;

	public bool stopIfCompleted = true;
	/// <summary>
	/// Hits below this count add plain points only, with no combo feedback.
	/// </summary>
	public int itemsToStartCounting = 1;

	public int requiredItems;

	public float maxTimeBetweenHits = 0.25f;

	public int pointsReward = 100;
	/// <summary>
	/// ResetCombo leaves this flag alone. Only reset() clears it, so a completed combo stays
	/// completed between chains.
	/// </summary>
	private bool hasBeenCompleted;
	private int currentItems;

	public RewardData rewardFirstTime;
	public RewardData rewardNextTime;

	private float lastHitTime;

	public Color partialColor = Color.white;
	public Color completedColor = Color.white;

	public int pointsCollected;
	public int totalPointsCollected;

	public bool playPartialSound = true;

	public GameObject customReceiver;
	public string methodName;
	public ComboReceiverData[] additionalReceiverData;

	public TipInvoke tipForThisCombo;

	public SwapShaderController swapShaderController;

	public bool triggerAchievement = false;
	public AchievementsController.AchievementId achievementId;

	void Awake()
	{
		// Subscribes onLevelSet to the gameflow's onLevelSet event, which may swap shaders to mark
		// the combo. There is no matching unsubscribe.
		InteractionController.Instance.gameflow.onLevelSet += onLevelSet;

		if(swapShaderController == null)
			swapShaderController = GetComponent<SwapShaderController>();
	}

	// Use this for initialization
	void Start () {
		lastHitTime = 0.0f;
		currentItems = 0;
		pointsCollected = 0;
		totalPointsCollected = 0;

		// If the combo was already finished in an earlier session, its pending tip is cancelled.
		if (tipForThisCombo != null && !isFirstReward())
			tipForThisCombo.breakInvoke();
	}


	public void objectHit(int points, string objectName, Color objectColor)
	{
		// A finished combo with stopIfCompleted still hands out the plain points for each hit but
		// no longer counts.
		if(hasBeenCompleted && stopIfCompleted)
		{
			PointController.Instance.addPoints(points, objectName);
			return;
		}

		currentItems ++;

		// Pushes the automatic reset back by maxTimeBetweenHits from this hit. If no further hit
		// comes in time, the counters clear.
		CancelInvoke("ResetCombo");
		Invoke ("ResetCombo", maxTimeBetweenHits);

		//do not add any feedback for very few items
		if(currentItems < itemsToStartCounting)
		{
			lastHitTime = Time.time;
			PointController.Instance.addPoints(points, objectName);
			
			pointsCollected += points;
			totalPointsCollected += points;
		}
		else
		{
			// A fallback for a gap longer than maxTimeBetweenHits. It zeroes the counters and
			// cancels the reset that was just scheduled, so no reset timer is pending afterwards.
			if(Time.time > lastHitTime + maxTimeBetweenHits && currentItems > 1)
			{
				ResetCombo();
				CancelInvoke("ResetCombo");
			}

			lastHitTime = Time.time;

			//do not add points to bottom counter if combo = 1
			if(requiredItems > 1)
				addPartialPoints(points, objectName, objectColor);

			//complete combo
			if(currentItems >= requiredItems)
			{
				completeCombo();
			}
		}
	}

	public void objectHit(int points, string objectName)
	{
		objectHit(points, objectName, Color.white);
	}

	public void completeCombo()
	{
		CancelInvoke("ResetCombo");

		//it might give a tiny bit more points to player
		int finalPoints = Mathf.RoundToInt(pointsReward * PointController.Instance.pointMultiplier);
		int finalPointsWithOld = finalPoints + totalPointsCollected;

		if(PointController.showTotalPointsForCombos)
		{
			int finalPointsWithOldRounded = PointController.roundedValue(finalPointsWithOld, 25);
			
			PointController.Instance.addComboFinishedPoints(finalPoints, finalPointsWithOldRounded, comboName, completedColor);
		}
		else
		{			
			PointController.Instance.addComboFinishedPoints(finalPoints, comboName, completedColor);
		}

		// Set before rewardPlayer and ResetCombo. ResetCombo clears only the counters, so the
		// completed state survives it.
		hasBeenCompleted = true;

		// rewardPlayer checks isFirstReward before saveFinished stores the flag. This way the very
		// first completion gets rewardFirstTime and later ones get rewardNextTime.
		rewardPlayer();

		ResetCombo();

		if(customReceiver != null && methodName != null && methodName != string.Empty)
			StaticHelpers.SendCustomMessage(customReceiver, methodName, gameObject);

		if(additionalReceiverData.Length > 0)
		{
			// Entries with no receiver, or with a null or empty method name, are skipped.
			for(int i=0; i<additionalReceiverData.Length; i++)
			{
				if(additionalReceiverData[i].receiver != null && additionalReceiverData[i].method != null && additionalReceiverData[i].method != string.Empty)
				{
					StaticHelpers.SendCustomMessage(additionalReceiverData[i].receiver, additionalReceiverData[i].method, gameObject);
				}
			}
		}

		if(tipForThisCombo != null)
			tipForThisCombo.breakInvoke();

		if (swapShaderController != null)
			swapShaderController.RevertAll();

		if (triggerAchievement) {
			
			AchievementsController.Instance.SubmitAchievement(100.0f, achievementId);
		}
	}

	public bool isFirstReward()
	{
		// With levelUniqueID, the finished flag is keyed by comboID plus the active level.
		// Otherwise one flag per comboID covers every level.
		if(levelUniqueID)
		{
			return !PrefsKeysCombo.getComboFinished(comboID, Levels.Instance.getActiveLevel());
		}
		else
		{
			return !PrefsKeysCombo.getComboFinished(comboID);
		}
	}

	public void saveFinished()
	{
		if(levelUniqueID)
		{
			PrefsKeysCombo.setComboFinished(comboID, true, Levels.Instance.getActiveLevel());
		}
		else
		{
			PrefsKeysCombo.setComboFinished(comboID, true);
		}
	}

	public void addPartialPoints(int points, string objectName, Color objectColor)
	{
		pointsCollected += points;

		totalPointsCollected += pointsCollected;
	
		string localPartialName = objectName;

		if(partialName != null && partialName != string.Empty)
			localPartialName = partialName;

		// The partial name shown is partialName when set, otherwise the hit object's name. The raw
		// objectName is still passed alongside it.
		PointController.Instance.addComboPoints(points, pointsCollected, objectName, localPartialName, currentItems, requiredItems, partialColor, objectColor, playPartialSound, true);
	}

	public void ResetCombo()
	{
		pointsCollected = 0;
		totalPointsCollected = 0;
		currentItems = 0;
	}

	public void rewardPlayer()
	{
		if(isFirstReward())
		{
			GameplayResources.Instance.addReward(rewardFirstTime, PrefsKeysMain.ResourcesSource.Combo);
			saveFinished();
		}
		else
		{
			GameplayResources.Instance.addReward(rewardNextTime, PrefsKeysMain.ResourcesSource.Combo, true, false);
		}
	}

	void onLevelSet()
	{
		//disable on new game - for shine effect
		if (swapShaderController != null)
		{
			// Swaps when the combo was never finished. When swapOnce is off, it swaps on every
			// level set.
			if(isFirstReward() || !swapShaderController.swapOnce)
				swapShaderController.SwapAll();
		}
	}

	#region ResetObjectInterface implementation

	/// <summary>
	/// A full reset that also clears hasBeenCompleted, so a stopIfCompleted combo can count again.
	/// </summary>
	public void reset ()
	{
		pointsCollected = 0;
		totalPointsCollected = 0;
		currentItems = 0;
		hasBeenCompleted = false;
	}

	#endregion
}
