/*
 * Sequencer event that stops the active interaction but delays removing its objectToDisappear
 * until the event ends. FireEvent saves that object and clears it on the interaction before
 * stopping, so the stop runs without it. EndEvent then destroys the saved object.
 */
using UnityEngine;
using WellFired;

namespace WellFired
{
	[USequencerFriendlyName("FinishInteractionOnly")]
	[USequencerEvent("EltaTra/Finish Interaction Only")]
	public class FinishInteractionOnly : USEventBase
	{

		private Interaction thisInteraction;
		private GameObject tmpObjectToDisappear;

		public override void FireEvent ()
		{
			tmpObjectToDisappear = InteractionController.Instance.activeInteraction.objectToDisappear;
			InteractionController.Instance.activeInteraction.objectToDisappear = null;
			thisInteraction = InteractionController.Instance.activeInteraction;
			InteractionController.Instance.stopActiveInteraction();
		}

		public override void ProcessEvent (float deltaTime)
		{
		}
		
		public override void EndEvent ()
		{
			GameObject.Destroy(tmpObjectToDisappear);
			CancelInvoke();
		}
		
		public override void UndoEvent()
		{
		}

	}
}
