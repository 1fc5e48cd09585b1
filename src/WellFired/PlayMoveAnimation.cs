/*
 * Sequencer event that sets the character's movement animation once when fired. Climbing takes
 * precedence and uses speed; otherwise a non-zero speed plays the move animation at that speed,
 * and zero falls back to idle. Nothing happens when the event ends.
 */
using UnityEngine;
using WellFired;
namespace WellFired
{
	[USequencerFriendlyName("PlayMoveAnimation")]
	[USequencerEvent("EltaTra/PlayMoveAnimation")]
	public class PlayMoveAnimation : USEventBase
	{
		public float speed;

		public bool shouldClimb = false;

		
		public override void FireEvent ()
		{
			if (shouldClimb)
			{
				InteractionController.Instance.InteractionAnimationManager.getAnimationManager().playClimbAnimation(speed,true);
			} else if (speed != 0f)
				{
					InteractionController.Instance.InteractionAnimationManager.playMoveAnimation(speed);
				}
				else
				{
					InteractionController.Instance.InteractionAnimationManager.getAnimationManager().playIdleAnimation();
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
