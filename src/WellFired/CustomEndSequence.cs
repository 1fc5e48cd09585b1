/*
 * Sequencer event that stops the InteractionController's active interaction the moment it fires.
 * Its other callbacks only cancel pending invokes or do nothing.
 */
using UnityEngine;
using WellFired;

namespace WellFired
{
	[USequencerFriendlyName("CustomEndSequence")]
	[USequencerEvent("EltaTra/Custom End Sequence")]
	public class CustomEndSequence : USEventBase
	{
		public override void FireEvent ()
		{
			InteractionController.Instance.stopActiveInteraction();
		}

		public override void ProcessEvent (float deltaTime)
		{
		}
		
		public override void EndEvent ()
		{
			CancelInvoke();
		}
		
		public override void UndoEvent()
		{
		}
	}
}
