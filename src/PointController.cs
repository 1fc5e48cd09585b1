/*
 * Tracks the current score and pushes it to the GUI, the stats counter and, in multiplayer, the
 * local network player. The static Instance finds or creates a PointController object on first
 * access. Outside a time challenge, addPoints replaces the score with the latest award, while
 * combo methods always add to it. createActiveTimeChallengeData snapshots resources and previous
 * results at the start of a challenge; saveAndGetTimeChallengeFinishedData compares against that
 * snapshot to work out stars, gold, gems and record, then resets the score.
 */
using UnityEngine;

public class PointController : MonoBehaviour {
	
	private static PointController instance;
	public static PointController Instance
	{
		get
		{
			// Uses Unity's object truth test, so a destroyed instance also counts as missing and
			// is looked up again.
			if(!instance)
		    {
				// Looks for an object named PointController first, adds the component if that
				// object lacks it, and creates the object only when none exists.
				GameObject container = GameObject.Find("PointController");
	        	if(container)
	        	{					
					PointController manager = container.GetComponent<PointController>();
	  				if(manager != null)
					{
	        	   		instance = manager;
					}
	  				else
					{
	        	   		instance = container.AddComponent<PointController>();
					}
	        	}
		   		else
				{
	        		container = new GameObject("PointController");
	        		instance = container.AddComponent<PointController>();
				}
	     	}
	    	return instance;
		}
	}
	
	public static bool showTotalPointsForCombos = true;
	
	private int currentPoints = 0;
	private TimeChallengeData activeTimeChallengeData;
	
	public GameGUIController guiController;
	public float pointMultiplier = 1.0f;
	public int pointForMultiplayerHit = 1;
	
	// Use this for initialization
	void Start () {
	
		// Needs an active level; the level's multiplier is also scaled by the global multiplier
		// outside multiplayer, e.g. 1.5 with a global 2 gives 3.
		pointMultiplier = Levels.Instance.getActiveLevelData().pointMultiplier;
		
		if (!GameState.MultiplayerMode)
		{
			pointMultiplier *= ConfigData.GLOBAL_POINTS_MULTIPLIER;
		}

		pointForMultiplayerHit = Levels.Instance.getActiveLevelData().multiplayerParams.pointRewardForHit;
	}
	
	public void createActiveTimeChallengeData()
	{
		if (activeTimeChallengeData == null)
		{
			activeTimeChallengeData = new TimeChallengeData();
		}
		else
		{
			activeTimeChallengeData = null;
			activeTimeChallengeData = new TimeChallengeData();
		}
		
		// Starting a challenge resets the score and the GUI counter to zero.
		currentPoints = 0;
		
		if (guiController != null)
		{
			guiController.updatePoints(0);
		}
		
		// This snapshot must exist before saveAndGetTimeChallengeFinishedData runs, since that
		// method reads activeTimeChallengeData without a null check.
		activeTimeChallengeData.startGold = GameplayResources.Instance.Gold;
		activeTimeChallengeData.startGems = GameplayResources.Instance.Gems;
		activeTimeChallengeData.previousRecord = Levels.Instance.getActiveLevelData().levelPrefs.record;
		activeTimeChallengeData.previousStarsReceived = Levels.Instance.getActiveLevelData().levelPrefs.stars;
	}
	
	public TimeChallengeData saveAndGetTimeChallengeFinishedData() {
		
		SocialControllerPro.Instance.setLastTimeChallengePoints(currentPoints);
		
		// Collected counts are differences from the snapshot taken at the start.
		activeTimeChallengeData.collectedGems = GameplayResources.Instance.Gems - activeTimeChallengeData.startGems;
		activeTimeChallengeData.collectedGold = GameplayResources.Instance.Gold - activeTimeChallengeData.startGold;
		activeTimeChallengeData.score = currentPoints;
		
		// Thresholds are checked from highest down and a score equal to a threshold earns it; e.g.
		// with 100/200/300, a score of 250 gives 2 stars.
		if (currentPoints >= Levels.Instance.getActiveLevelData().pointsThreeStar)
		{
			activeTimeChallengeData.starsReceived = 3;
		}
		else if (currentPoints >= Levels.Instance.getActiveLevelData().pointsTwoStar)
		{
			activeTimeChallengeData.starsReceived = 2;
		}
		else if (currentPoints >= Levels.Instance.getActiveLevelData().pointsOneStar)
		{
			activeTimeChallengeData.starsReceived = 1;
		}
		else
		{
			activeTimeChallengeData.starsReceived = 0;
		}
		
		if (Levels.Instance.getActiveLevelData().pointsForOneGold != 0) {
			// Integer arithmetic left to right: floor((score - start) / perGold), times a random
			// 75 to 125, divided by 100; e.g. score 1000, start 200 and 50 per gold give 16, then
			// 12 to 20 gold. The zero check avoids dividing by zero.
			activeTimeChallengeData.goldReceivedForStars = (currentPoints - Levels.Instance.getActiveLevelData().pointsStartGivingGold) / Levels.Instance.getActiveLevelData().pointsForOneGold * (75 + Random.Range(0, 51)) / 100;
		}
		
		// A score below pointsStartGivingGold gives a negative result, clamped to zero here.
		if (activeTimeChallengeData.goldReceivedForStars < 0)
		{
			activeTimeChallengeData.goldReceivedForStars = 0;
		}
		
		// Gems are paid only for tiers newly reached; e.g. 1 star before and 3 now pays the two-
		// and three-star gems but not the one-star gems.
		if (activeTimeChallengeData.starsReceived > activeTimeChallengeData.previousStarsReceived)
		{
			if (activeTimeChallengeData.starsReceived >= 1 && activeTimeChallengeData.previousStarsReceived < 1)
			{
				activeTimeChallengeData.gemsReceived1Star = Levels.Instance.getActiveLevelData().gemsOneStar;
			}
			
			if (activeTimeChallengeData.starsReceived >= 2 && activeTimeChallengeData.previousStarsReceived < 2)
			{
				activeTimeChallengeData.gemsReceived2Star = Levels.Instance.getActiveLevelData().gemsTwoStar;
			}
			
			if (activeTimeChallengeData.starsReceived >= 3 && activeTimeChallengeData.previousStarsReceived < 3)
			{
				activeTimeChallengeData.gemsReceived3Star = Levels.Instance.getActiveLevelData().gemsThreeStar;
			}
		}
		
		// Tying the previous record does not count as a new record.
		if (currentPoints > activeTimeChallengeData.previousRecord)
		{
			activeTimeChallengeData.recordAchieved = true;
		}
		else
		{
			activeTimeChallengeData.recordAchieved = false;
		}
		
		// The score resets after the result is filled in, so Points reads 0 afterward while the
		// returned data keeps the score.
		currentPoints = 0;
		
		if (guiController != null)
		{
			guiController.updatePoints(0);
		}
		
		return activeTimeChallengeData;
	}

	public int Points
	{
		get
		{
			return currentPoints;
		}
		set
		{
			currentPoints = value;
		}
	}

	/// <summary>
	/// Rounds value down to a multiple of a step picked by its size, with minFactor limiting the
	/// smaller steps; results of zero or less give back the input unchanged.
	/// </summary>
	public static int roundedValue(int value, int minFactor = 25)
	{
		int factor = 25;

		int rValue = value;

		if (minFactor < factor)
		{
			factor = minFactor;
		}

		// Values above 10000 always round to thousands, whatever minFactor; e.g.
		// roundedValue(12345, 10) gives 12000, while roundedValue(1234, 10) keeps step 10 and
		// gives 1230.
		if (value > 10000)
		{
			factor = 1000;
		}
		else if (value > 4000 && minFactor >= 500)
		{
			factor = 500;
		}
		else if (value > 1750 && minFactor >= 250)
		{
			factor = 250;
		}
		else if (value > 800 && minFactor >= 100)
		{
			factor = 100;
		}
		else if (value > 200 && minFactor >= 50)
		{
			factor = 25;
		}

		int aux = value / factor;
		value = aux * factor;

		// Small values would round to zero, so they come back as is; e.g. roundedValue(7, 10)
		// gives 7.
		if (value <= 0)
		{
			value = rValue;
		}
		
		return value;
	}
	
	private void sendNetworkPoints(int points)
	{
		// Sends the running total, not the increment.
		if(GameState.MultiplayerMode && NetworkPlayer.MyInstance != null)
		{
			NetworkPlayer.MyInstance.Score = points;
		}
	}

	// for multiplayer
	public void addPlayerHitPoints(float dividePointsBy = 1f)
	{
		// Truncates toward zero; e.g. a reward of 5 divided by 2 gives 2.
		int finalValue = (int)(pointForMultiplayerHit / dividePointsBy);
		currentPoints += finalValue;

		if (guiController != null)
		{
			guiController.showPartialComboPoints(finalValue, "HIT", 0, Color.green);
		}

		GeneralStatsCounter.Instance.addTotalPointsMultiplayer(finalValue);

		sendNetworkPoints(currentPoints);

		if (guiController != null)
		{
			guiController.updatePoints(currentPoints);
		}
	}
	
	public void saveTimeChallengePoints()
	{
		if (GeneralStatsCounter.Instance != null)
		{
			GeneralStatsCounter.Instance.addTotalPointsTimeChallenge(currentPoints);
		}
	}

	public void addPoints (int points, bool alreadyMultiplied = false)
	{
		if (!alreadyMultiplied)
		{
			// Rounded to the nearest integer; e.g. 10 points at multiplier 1.5 give 15.
			points = Mathf.RoundToInt(points * pointMultiplier);
		}
		
		// In a time challenge the score accumulates; otherwise the free-play total accumulates and
		// the shown score becomes this award alone.
		if (GameState.Instance.timeChallenge)
		{
			currentPoints += points;
		}
		else
		{
			GeneralStatsCounter.Instance.addTotalPointsFreePlay(points);
			currentPoints = points;
		}

		// A negative award can push the total below zero; it is clamped here.
		if (currentPoints < 0) 
		{
			currentPoints = 0;
		} 

		if (guiController != null) 
		{
			guiController.updatePoints (currentPoints);
		} 

		sendNetworkPoints(currentPoints);
	}

	public void addPoints (int points, string objectName, bool alreadyMultiplied = false)
	{
		addPoints (points, objectName, Color.white, alreadyMultiplied);
	}
	
	public void addPoints (int points, string objectName, Color color, bool alreadyMultiplied = false)
	{
		if (!alreadyMultiplied)
		{
			points = Mathf.RoundToInt(points * pointMultiplier);
		}
		
		// Unlike the overload above, multiplayer also accumulates here and counts toward the
		// multiplayer total instead of the free-play one.
		if (GameState.Instance.timeChallenge || GameState.MultiplayerMode)
		{
			currentPoints += points;
			
			if (GameState.MultiplayerMode)
			{
				GeneralStatsCounter.Instance.addTotalPointsMultiplayer(points);
			}
		}
		else
		{
			GeneralStatsCounter.Instance.addTotalPointsFreePlay(points);
			currentPoints = points;
		}
		
		if (guiController != null){
			guiController.updatePoints(currentPoints);
			// The popup shows the award rounded with minFactor 10, while the score keeps the exact
			// value.
			guiController.showSinglePoints(roundedValue (points, 10), objectName, color);
		}

		sendNetworkPoints(currentPoints);
	}
	
	public void addComboPoints (int singlePoints, int points, string objectName, string comboName, int multiplier, int maxUnits, Color partialColor, Color singleColor, bool playSound, bool alreadyMultiplied)
	{
		if (!alreadyMultiplied)
		{
			points = Mathf.RoundToInt(points * pointMultiplier);
			// singlePoints is only displayed; points is what goes into the score and stats.
			singlePoints = Mathf.RoundToInt(singlePoints * pointMultiplier);
		}

		// Time-challenge points go to no stats total here; saveTimeChallengePoints adds the whole
		// challenge score at once.
		if (GameState.MultiplayerMode)
		{
			GeneralStatsCounter.Instance.addTotalPointsMultiplayer(points);
		}
		else if (!GameState.Instance.timeChallenge)
		{
			GeneralStatsCounter.Instance.addTotalPointsFreePlay(points);
		}
	
		currentPoints += points;
		
		if (guiController != null){
			guiController.updatePoints(currentPoints);
			guiController.showSinglePoints(roundedValue (singlePoints, 10), objectName, singleColor);
			guiController.showPartialComboPoints(roundedValue (points, 10), comboName, multiplier, partialColor);
		}

		sendNetworkPoints(currentPoints);
	}
	
	public void addComboFinishedPoints(int points, int displayPoints, string objectName, Color color, bool alreadyMultiplied = false)
	{
		if (!alreadyMultiplied)
		{
			points = Mathf.RoundToInt(points * pointMultiplier);
			// displayPoints only sets the label text; the score grows by points.
			displayPoints = Mathf.RoundToInt(displayPoints * pointMultiplier);
		}
		
		if (GameState.MultiplayerMode)
		{
			GeneralStatsCounter.Instance.addTotalPointsMultiplayer(points);
		}
		else if (!GameState.Instance.timeChallenge)
		{
			GeneralStatsCounter.Instance.addTotalPointsFreePlay(points);
		}
		
		currentPoints += points;
		
		if (guiController != null){
			guiController.updatePoints(currentPoints);
			if (points > 0)
			{
				// A zero or negative award shows the name alone in the else branch.
				guiController.showCompletedComboLabel(objectName + "\n + " + roundedValue(displayPoints, 25), color);
			}
			else
			{
				guiController.showCompletedComboLabel(objectName, color);
			}
		}

		// The completed-combo sound plays on every call, at the sound manager's current pitch and
		// SFX volume.
		float pitch = SoundManager.GetPitch ();
		SoundManager.PlayCappedSFX (GAMESounds.completedCombo, GAMESounds.CAPPED_ID, 
		                           SoundManager.GetVolumeSFX (), pitch);

		sendNetworkPoints(currentPoints);
	}

	public void addComboFinishedPoints(int points, string objectName, Color color, bool alreadyMultiplied = false)
	{
		// Displays the same amount that is scored.
		addComboFinishedPoints(points, points, objectName, color, alreadyMultiplied);
	}
}
