/*
 * Lists the interaction types a character supports and holds the handle transforms that
 * CorrectCatInteractionPoint uses to offset target points for scratch, eat and climb.
 */
using UnityEngine;
using System.Collections.Generic;

public class InteractionStats : MonoBehaviour 
{
    public List<InteractionController.InteractionType> interactionsAvailable;

	public Transform interactionHandle;
	public Transform interaractionScratchHandle;
    public Transform interaractionEatHandle;
    public Transform climbCentralPoint;

	/// <summary>
	/// Uses a linear search; a null or empty list means no interaction is available.
	/// </summary>
	public bool checkIfInteractionAvailable(InteractionController.InteractionType type)
	{
        if (interactionsAvailable == null || interactionsAvailable.Count == 0)
        {
            return false;
        }
        
        for(int i = 0, count = interactionsAvailable.Count; i < count; ++i)
        {
            if (interactionsAvailable[i] == type)
            {
                return true;
            }
        }

        return false;
	}
}
