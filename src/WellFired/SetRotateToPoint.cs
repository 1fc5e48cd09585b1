/*
 * Sequencer event that moves pointToSet onto a handle and turns it to face rotateTowards. Valid
 * hub indices override the inspector Transforms. The handle is customHandler when one is set, and
 * the active interaction's playerHandle otherwise.
 */
using UnityEngine;
using WellFired;

namespace WellFired
{
	[USequencerFriendlyName("Set Rotate To Point")]
	[USequencerEvent("EltaTra/Set Rotate To Point")]
	public class SetRotateToPoint : USEventBase
	{
		public InteractionHub hub;
		public Transform pointToSet;
		public Transform rotateTowards;
		public Transform customHandler;
		public bool rotateXAxis;

		public int pointToSetIndex = -1;
		public int rotateTowardsIndex = -1;
		public int customHandlerIndex = -1;

		public bool shouldRotate = true;

		public override void FireEvent ()
		{
			if (hub != null && hub.interactionPositions != null)
			{
				if (hub.interactionPositions.Count > pointToSetIndex  && pointToSetIndex >= 0)
				{
					pointToSet = hub.interactionPositions[pointToSetIndex];
				}
				if (hub.interactionPositions.Count > rotateTowardsIndex && rotateTowardsIndex >= 0)
				{
					rotateTowards = hub.interactionPositions[rotateTowardsIndex];
				}
				if (hub.interactionPositions.Count > customHandlerIndex && customHandlerIndex >= 0)
				{
					customHandler = hub.interactionPositions[customHandlerIndex];
				}
			}


			if (customHandler == null)
			{
				pointToSet.position = InteractionController.Instance.activeInteraction.playerHandle.position;
			}
			else
			{
				pointToSet.position = customHandler.position;
			}


			// If shouldRotate is off or there is no rotateTowards, the point keeps the rotation it
			// had after the move.
			if (shouldRotate)
			{
				if (rotateTowards)
				{
					Vector3 currentVector = rotateTowards.position - pointToSet.position;
					// Without rotateXAxis the Y difference is dropped, so the point only turns
					// around the vertical axis. For example, from (0,0,0) toward (3,2,4) the
					// vector becomes (3,0,4) and forward becomes (0.6,0,0.8).
					if (!rotateXAxis)
					{
						currentVector.y = 0.0f;
					}
					pointToSet.forward = currentVector;
				}
			}
		}
		
		public override void ProcessEvent (float deltaTime)
		{
		}
		
		public override void EndEvent ()
		{

		}
		
		public override void UndoEvent()
		{
		}
	}
}
