/*
 * Sequencer event that, when fired, tells the interaction animation manager to end all of its
 * animations; EndEvent cancels invokes on this component.
 */
using UnityEngine;
using WellFired;
namespace WellFired
{
	[USequencerFriendlyName("EndAllAnimations")]
	[USequencerEvent("EltaTra/End All Animations")]
	public class EndAllAnimations : USEventBase
	{
		
		public override void FireEvent ()
		{
			InteractionController.Instance.InteractionAnimationManager.endAllAnimations();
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
