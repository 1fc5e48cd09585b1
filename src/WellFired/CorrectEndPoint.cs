/*
 * Sequencer event that places goToPoint relative to goFromPoint. It copies goFromPoint's rotation
 * and shifts goToPoint along goFromPoint's forward axis by distanceFromPoint. Valid hub indices
 * override the Transforms set in the inspector.
 */
using UnityEngine;
using WellFired;
namespace WellFired
{
	[USequencerFriendlyName("CorrectEndPoint")]
	[USequencerEvent("EltaTra/Correct End Point")]
	public class CorrectEndPoint : USEventBase
	{
		public InteractionHub hub;
		public Transform goToPoint;
		public Transform goFromPoint;

		public int goToPointIndex = -1;
		public int goFromPointIndex = -1;

		public float distanceFromPoint = -0.4f;


		public override void FireEvent ()
		{
			if (hub != null && hub.interactionPositions != null)
			{
				if (hub.interactionPositions.Count > goToPointIndex  && goToPointIndex >= 0)
				{
					goToPoint = hub.interactionPositions[goToPointIndex];
				}
				if (hub.interactionPositions.Count > goFromPointIndex && goFromPointIndex >= 0)
				{
					goFromPoint = hub.interactionPositions[goFromPointIndex];
				}
			}
			

			goToPoint.rotation = goFromPoint.rotation;
			// A negative distance moves the point backwards. For example, with goFromPoint at the
			// origin facing +Z and the default of -0.4, goToPoint ends at (0, 0, -0.4).
			goToPoint.position = goFromPoint.position + goFromPoint.forward * distanceFromPoint;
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
