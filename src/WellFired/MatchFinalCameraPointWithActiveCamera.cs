/*
 * Sequencer event that snaps a camera point onto the active camera for the event's span. FireEvent
 * records the point's parent, parents the point under the active camera Transform and zeroes its
 * local pose. EndEvent restores the original parent, so FireEvent must have run first.
 */
using UnityEngine;
using WellFired;
namespace WellFired
{
	[USequencerFriendlyName("MatchFinalCameraPointWithActiveCamera")]
	[USequencerEvent("EltaTra/Match Final Camera Point With Active Camera")]
	public class MatchFinalCameraPointWithActiveCamera : USEventBase
	{
		public InteractionHub hub;
		public Transform finalCameraPoint;
		private Transform defaultParent; 
		
		public int finalCameraPointIndex = -1;


		public override void FireEvent ()
		{
			if (hub != null && hub.interactionPositions != null)
			{
				if (hub.interactionPositions.Count > finalCameraPointIndex  && finalCameraPointIndex >= 0)
				{
					finalCameraPoint = hub.interactionPositions[finalCameraPointIndex];
				}
			}

			defaultParent = finalCameraPoint.parent;
			finalCameraPoint.parent = InteractionController.Instance.moveController.camController.getActiveCameraTransform();
			finalCameraPoint.localRotation = Quaternion.identity;
			finalCameraPoint.localPosition = Vector3.zero;
		}
		
		public override void ProcessEvent (float deltaTime)
		{
		}
		
		public override void EndEvent ()
		{
			// Assigning parent keeps the world pose, so the point stays where the camera was at
			// this moment.
			finalCameraPoint.parent = defaultParent;
		}
		
		public override void UndoEvent()
		{
		}
	}
}
