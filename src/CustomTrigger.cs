/*
 * Turns a trigger collider into a configurable event: when a collider whose layer is in
 * triggerMask, and with the required tag if one is set, enters, it shows text, sends messages to
 * configured receivers, optionally plays a sound, records completion in prefs and awards points.
 * Awake reads the saved completion flag first, so a one-time trigger already finished starts
 * disabled. After firing, the collider is switched off when destroyCollider is set, and can be
 * re-enabled after a delay through Invoke.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomTrigger : MonoBehaviour {
	
	public string textWhenEntered;
	public bool tipInsteadOfText;
	public Color textColor = Color.white;
	public float tipDuration = 2.0f;
	
	public bool destroyCollider = true;
	
	public bool reactivateColliderLater;
	public float timeToReactivate = 30;
	
	public GameObject callObject;
	public string methodName;
	
	public List<EventReceiverData> otherObjectsToCall;
	
	public bool saveInPrefs;
	public string prefsID;
	public bool isLevelExclusive;

	public bool isOneTime;
	public bool isFirstTime = true;
	public bool showTextOnce;	
	
	public LayerMask triggerMask;
	
	public bool isTagRequired;
	public string tagIfRequired;
	
	public int points = 0;

	public float activateDelayTime = 1.0f;

	public bool desactivateOnStart = false;
	
	GameObject objectThatTriggered;

	public bool playSound = false;
	public PlaySimpleSound simpleSoundToPlay;

	public bool callObjectThatTriggered = false;
	
	void Awake()
	{
		if (saveInPrefs)
		{
			// Falls back to the object name so an unset ID still gives a completion key.
			if (prefsID == null || prefsID == string.Empty)
			{
				prefsID = gameObject.name;
			}
			
			if (isLevelExclusive)
			{
				isFirstTime = !PrefsKeysInteractions.getInteractionFinished(prefsID, Levels.Instance.getActiveLevel());
			}
			else
			{
				isFirstTime = !PrefsKeysInteractions.getInteractionFinished(prefsID);
			}
		}

		if (simpleSoundToPlay == null)
		{
			simpleSoundToPlay = gameObject.GetComponent<PlaySimpleSound>();
		}

		// desactivateOnStart wins over the saved state and, unlike desactivate, schedules no
		// reactivation.
		if (desactivateOnStart)
		{
			this.collider.enabled = false;
		}
		else if (isOneTime && !isFirstTime)
		{
			desactivate();
		}
		else
		{
			activate();
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		// Turns the layer index into a one-bit mask; e.g. layer 8 gives 256, which passes only if
		// bit 8 is set in triggerMask.
		int objectLayerMask = 1 << col.gameObject.layer;
		
		if ((objectLayerMask & triggerMask.value) != 0)
		{
			if (isTagRequired && col.gameObject.tag != tagIfRequired)
			{
				return;
			}
			
			setObjectEntered(col.gameObject);
			
			processTriggerEntered();
		}
	}
	
	/// <summary>
	/// Stores the object later passed to receivers and exposed by ObjectThatTriggered; other code
	/// can call this and processTriggerEntered without a physical overlap.
	/// </summary>
	public void setObjectEntered(GameObject go)
	{
		objectThatTriggered = go;
	}
	
	public void processTriggerEntered()
	{
		if (textWhenEntered != null && textWhenEntered != string.Empty)
		{
			// With showTextOnce, text shows only while isFirstTime is true, and this class sets
			// isFirstTime only in Awake from prefs.
			if (!showTextOnce || isFirstTime)
			{
				if (InteractionController.Instance != null)
				{
					if (tipInsteadOfText)
					{
						InteractionController.Instance.guiController.showTip(false, true, textWhenEntered, tipDuration, null);
					}
					else
					{
						InteractionController.Instance.guiController.showCompletedComboLabel(textWhenEntered, textColor);
					}
				}
			}
		}
		
		if (callObject != null && methodName != null && methodName != string.Empty)
		{
			// The receiver gets the object that entered as its argument.
			StaticHelpers.SendCustomMessage(callObject, methodName, objectThatTriggered);
		}

		if (callObjectThatTriggered && methodName != null && methodName != string.Empty)
		{
			StaticHelpers.SendCustomMessage(objectThatTriggered, methodName, objectThatTriggered);
		}
		
		if (otherObjectsToCall != null)
		{
			int size = otherObjectsToCall.Count;
			
			for (int i = 0; i < size; i++)
			{
				if (otherObjectsToCall[i] != null)
				{
					// Unlike the calls above, these receivers get this trigger's own object as the
					// argument, not the one that entered.
					StaticHelpers.SendCustomMessage(otherObjectsToCall[i].receiver, otherObjectsToCall[i].method, this.gameObject);
				}			
			}
		}

		if (playSound)
		{
			simpleSoundToPlay.playSound();
		}
		
		// The per-level variant keys the completion flag to the active level, matching the read in
		// Awake.
		if (saveInPrefs)
		{
			if (isLevelExclusive)
			{
				PrefsKeysInteractions.setInteractionFinished(prefsID, true, Levels.Instance.getActiveLevel());
			}
			else
			{
				PrefsKeysInteractions.setInteractionFinished(prefsID, true);
			}
		}
		
		if (destroyCollider)
		{
			desactivate();
		}
		
		if (points > 0)
		{
			PointController.Instance.addPoints(points, string.Empty);
		}
	}
	
	public void desactivate()
	{
		this.collider.enabled = false;
		
		if (reactivateColliderLater)
		{		
			// Invoke calls activate by name after timeToReactivate seconds.
			Invoke("activate", timeToReactivate);
		}
	}

	public void activate()
	{
		this.collider.enabled = true;
	}

	public void activateDelay()
	{
		Invoke ("activate", activateDelayTime);
	}	

	public void cancelActivateDelay()
	{
		this.collider.enabled = false;
		// CancelInvoke with no argument stops every pending Invoke on this component, including a
		// reactivation scheduled by desactivate.
		CancelInvoke ();
	}
		
	public GameObject ObjectThatTriggered
	{
		get
		{
			return objectThatTriggered;
		}
	}

}
