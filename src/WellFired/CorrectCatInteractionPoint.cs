/*
 * Sequencer event that aligns a target transform for an interaction when fired. It can take both
 * points from the hub by index. It then copies goFromPoint's rotation onto gotoPoint and shifts
 * gotoPoint by the offset between the player and the handle for the interaction type: the scratch
 * or eat handle, or climbCentralPoint for climb. Other types change nothing, and the remaining
 * overrides are empty.
 */
using UnityEngine;

namespace WellFired
{
	[USequencerEvent("EltaTra/Correct Cat Interaction Point")]
	[USequencerFriendlyName("CorrectCatInteractionPoint")]
	public class CorrectCatInteractionPoint : USEventBase 
	{
		public InteractionHub hub;
		public Transform gotoPoint;
		public Transform goFromPoint;
	    public InteractionController.InteractionType interactionType;

		/// <summary>
		/// -1 keeps the inspector-assigned transform; only an index inside interactionPositions
		/// replaces it.
		/// </summary>
		public int goToPointIndex = -1;
		public int goFromPointIndex = -1;

		
		public override void FireEvent()
		{
			if(hub != null && hub.interactionPositions != null)
			{
				if(hub.interactionPositions.Count > goToPointIndex && goToPointIndex >= 0)
				{
					gotoPoint = hub.interactionPositions[goToPointIndex];
				}
				
				if(hub.interactionPositions.Count > goFromPointIndex && goFromPointIndex >= 0)
				{
					goFromPoint = hub.interactionPositions[goFromPointIndex];
				}
			}	
				
				if (interactionType == InteractionController.InteractionType.scratch)
				{
					gotoPoint.rotation = goFromPoint.rotation;
					// The new position is gotoPoint - handle + player: with gotoPoint (5,0,5),
					// handle (1,0,2) and player (0,0,0) it becomes (4,0,3). The transform is moved
					// in place, so firing again shifts it again.
					gotoPoint.position -= InteractionController.Instance.InteractionStats.interaractionScratchHandle.position;
					gotoPoint.position += InteractionController.Instance.PlayerTransform.position;
				}
	            else if (interactionType == InteractionController.InteractionType.eat)
	            {
	                gotoPoint.rotation = goFromPoint.rotation;
	                gotoPoint.position -= InteractionController.Instance.InteractionStats.interaractionEatHandle.position;
	                gotoPoint.position += InteractionController.Instance.PlayerTransform.position;
	            }
	            else if (interactionType == InteractionController.InteractionType.climb)
	            {
	                gotoPoint.rotation = goFromPoint.rotation;
	                gotoPoint.position -= InteractionController.Instance.InteractionStats.climbCentralPoint.position;
	                gotoPoint.position += InteractionController.Instance.PlayerTransform.position;
	            }
			
		}
		
		public override void ProcessEvent(float deltaTime)
		{
		}
		
		public override void EndEvent()
		{
		}
		
		public override void UndoEvent()
		{
		}
	}
}
