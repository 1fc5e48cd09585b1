/*
 * Sequencer match-object event that first replaces objectToMatch with the hub's interaction
 * position at matchObjectIndex, when that index is in range. Otherwise the inspector-set object is
 * used. Then it runs the base behavior, and the other overrides only call the base class.
 */
using UnityEngine;

namespace WellFired
{
	[USequencerFriendlyName("MatchObjectExtended")]
	[USequencerEvent("EltaTra/Match Object Extended")]
	public class MatchObjectExtended : USMatchObjectEvent
	{
		public InteractionHub hub;
		
		public int matchObjectIndex = -1;
		
		public override void FireEvent()
		{
			if(hub != null && hub.interactionPositions != null)
			{
				if(hub.interactionPositions.Count > matchObjectIndex && matchObjectIndex >= 0)
				{
					objectToMatch = hub.interactionPositions[matchObjectIndex].gameObject;
				}
			}
			base.FireEvent();
		}
		
		public override void ProcessEvent(float deltaTime)
		{
			base.ProcessEvent(deltaTime);
		}
		
		public override void EndEvent()
		{
			base.EndEvent();
		}
		
		public override void UndoEvent()
		{
			base.UndoEvent();
		}

	}
}
