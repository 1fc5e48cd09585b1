/*
 * Drives four lists of scene helpers from one call. proceedChangeAll first activates or
 * deactivates the NPCs according to activateOrDesactivate, then fires each state change, rigidbody
 * change and animation change, in that order. A list that is null or empty is skipped, and null
 * entries inside a list are passed over.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActivateNpcsAndRigidbodies : MonoBehaviour
{

    public List<ActivateNPC> activateNpcs;
    public List<InvokeStateChange> changeStates;
    public List<ChangeRigidbodyProperties> rigidbodyChangers;
    public List<ChangeNPCAnimation> animationChanges;

    /// <summary>
    /// Picks the branch that proceedChangeAll hands to activateAllNPCs: true calls ActivateAI and
    /// false calls DesactivateAI. Calling activateAllNPCs directly ignores this field.
    /// </summary>
    public bool activateOrDesactivate = true;

    public void proceedChangeAll()
    {
        activateAllNPCs(activateOrDesactivate);
        changeAllStates();
        changeAllRigidbodies();
        changeAllAnimations();
    }

    public void activateAllNPCs(bool shouldActivate)
    {
        if (activateNpcs != null && activateNpcs.Count > 0)
        {
            // The count is read once before the loop starts, so the loop covers the entries
            // present at that moment.
            for (int i = activateNpcs.Count, c = 0; c < i; c++)
            {
                if (activateNpcs[c] == null) continue;
                if (shouldActivate)
                {
                    activateNpcs[c].ActivateAI();
                }
                else
                {
                    activateNpcs[c].DesactivateAI();
                }
            }
        }
    }

    public void changeAllStates()
    {
        if (changeStates != null && changeStates.Count > 0)
        {
            for (int i = changeStates.Count, c = 0; c < i; c++)
            {
                if (changeStates[c] != null)
                {
                    changeStates[c].changeState();
                }
            }
        }
    }

    public void changeAllRigidbodies()
    {
        if (rigidbodyChangers != null && rigidbodyChangers.Count > 0)
        {
            for (int i = rigidbodyChangers.Count, c = 0; c < i; c++)
            {
                if (rigidbodyChangers[c] != null)
                {
                    rigidbodyChangers[c].changeRigidbodyProperties();
                }
            }
        }
    }

    public void changeAllAnimations()
    {
        if (animationChanges != null && animationChanges.Count > 0)
        {
            for (int i = animationChanges.Count, c = 0; c < i; c++)
            {
                if (animationChanges[c] != null)
                {
                    animationChanges[c].changeAnimation();
                }
            }
        }
    }

}
