/*
 * Sequencer event that plays one interaction animation on the shared InteractionAnimationManager.
 * Scratch and eat run as start, middle and end steps chained by Invoke, with each manager call
 * returning how long to wait. The middle step gets whatever remains of the event's Duration.
 * Start, sleep and hit are single calls, and EndEvent cancels any pending step.
 */
using UnityEngine;

namespace WellFired
{
	[USequencerEvent("EltaTra/Play Cat Specific Animation")]
	[USequencerFriendlyName("PlayCatAnimation")]
	public class PlayCatAnimation : USEventBase 
	{
	    public InteractionAnimations.AnimationType animationType;

	    private float startTime;
	    private float currentTimeFromStart;


	    public override void FireEvent()
	    {
	        float duration = 1;

	        // Records the fire time, which the middle steps use to measure elapsed time.
	        startTime = Time.time;

	        if (animationType == InteractionAnimations.AnimationType.scratch)
	        {
	            // The manager returns the start clip's wait time, after which the middle step is
	            // invoked.
	            duration = InteractionController.Instance.InteractionAnimationManager.playScratchStartAnimation(0.1f, Duration);
	            Invoke("playScratchMiddle", duration);
	        }
	        else if (animationType == InteractionAnimations.AnimationType.eat)
	        {
	            duration = InteractionController.Instance.InteractionAnimationManager.playEatStartAnimation(0.1f, Duration);
	            Invoke("playEatMiddle", duration);
	        }
	        else if (animationType == InteractionAnimations.AnimationType.start)
	        {
	            InteractionController.Instance.InteractionAnimationManager.playStartAnimation();
	        }
	        else if (animationType == InteractionAnimations.AnimationType.sleep)
	        {
	            InteractionController.Instance.InteractionAnimationManager.playSleepAnimation();
	        }
	        else if (animationType == InteractionAnimations.AnimationType.hit)
	        {
	            InteractionController.Instance.InteractionAnimationManager.playHitAnimation();
	        }
	    }

	    private void playScratchMiddle()
	    {
	        // The middle step gets the remaining event time: a Duration of 5 s and a start that
	        // returned 1.2 s leave 3.8 s.
	        currentTimeFromStart = Time.time - startTime;

	        float duration = InteractionController.Instance.InteractionAnimationManager.playScratchAnimation(true, Duration - currentTimeFromStart);
	        Invoke("playScratchEnd", duration);
	    }

	    private void playScratchEnd()
	    {
	        // This is the last step; nothing further is scheduled.
	        InteractionController.Instance.InteractionAnimationManager.playScratchEndAnimation(true, 0.1f);
	    }

	    private void playEatMiddle()
	    {
	        currentTimeFromStart = Time.time - startTime;

	        float duration = InteractionController.Instance.InteractionAnimationManager.playEatAnimation(true, Duration - currentTimeFromStart);
	        Invoke("playEatEnd", duration);
	    }

	    private void playEatEnd()
	    {
	        InteractionController.Instance.InteractionAnimationManager.playEatEndAnimation(true, 0.1f);
	    }

		public override void ProcessEvent(float deltaTime)
		{

		}
		
		public override void EndEvent()
		{
	        // Cancels any pending middle or end step, so a scratch or eat chain stops when the
	        // event ends.
	        CancelInvoke();
	    }
		
		public override void UndoEvent()
		{
		}
	}
}
