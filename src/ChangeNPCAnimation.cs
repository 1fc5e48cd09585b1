using UnityEngine;

public class ChangeNPCAnimation : MonoBehaviour {
	
	public NPC_AI thisAI;	//NPC for which we will change animation
	public bool requireNPCActive;	//change animation only if NPC is active
	public bool requireNPCInactive;	//change animation only if NPC is inactive

    public string newClip;	//name of new clip which we will change to.

    public string changeAfterDelayClip;	//name of clip which we will change to after some time
    public bool playSound;
    public AnimationSoundSerialized soundToPlay;

    private Animation animationToChange;
    public bool changeBack;
    public bool crossFade = true;

    public float timeToChangeBack = 5;


    /// <summary>
    /// check first if NPC is enabled or disabled and if clip is not null 
    /// continue changing animation on NPC
    /// </summary>
	public void changeAnimation(){

        // With no NPC assigned the change still goes ahead unless an active NPC is required.
        if (thisAI == null) {

            if (requireNPCActive)
            {
                return;
            }
        }
        else
        {
            // An enabled NPC blocks the change when requireNPCInactive is set, a disabled one when
            // requireNPCActive is set.
            if (!thisAI.enabled && requireNPCActive || thisAI.enabled && requireNPCInactive)
            {
                return;
            }
        }

        if (newClip == null || newClip == string.Empty)
        {
            return;
        }

        actualChangeAnimation();
	}

    /// <summary>
    /// change animation from our current value to new animation value
    /// </summary>
    private void actualChangeAnimation()
    {
        if (thisAI == null || thisAI.animation == null)
        {
            Debug.LogWarning("ChangeNPCAnimation.actualChangeAnimation Animation is null");
            return;
        }

        animationToChange = thisAI.animation;

        if (animationToChange == null)
        {
            return;
        }


        // A clip name the Animation does not contain is ignored silently, including its sound and
        // change back.
        if (animationToChange[newClip] != null)
        {

            //blend to new animation

            if (crossFade)
            {
                animationToChange.CrossFade(newClip);
            }
            else
            {
                animationToChange.Play(newClip);
            }

            if (playSound && soundToPlay != null)
            {
                CharacterSounds.playCustomSound(soundToPlay, transform.position);
            }

            // The change back is only scheduled for a positive delay; zero or negative leaves the
            // new clip playing.
            if (changeBack)
            {
                if (timeToChangeBack > 0)
                {
                    Invoke("changeBackAnimation", timeToChangeBack);
                }
            }
        }
    }

    /// <summary>
    /// change back NPC animation from actual to another
    /// </summary>
    public void changeBackAnimation()
    {
        // CancelInvoke clears every pending Invoke on this component, so a direct call also drops
        // a scheduled change back.
        CancelInvoke();
        if (thisAI == null || thisAI.animation == null)
        {
            Debug.LogWarning("ChangeNPCAnimation.changeBackAnimation Animation is null");
            return;
        }

        animationToChange = thisAI.animation;

        if (animationToChange == null)
        {
            return;
        }

        // Nothing happens if changeAfterDelayClip is not a clip on the Animation.
        if (animationToChange[changeAfterDelayClip] != null)
        {

            //blend to new animation

            if (crossFade)
            {
                animationToChange.CrossFade(changeAfterDelayClip);  
            }
            else
            {
                animationToChange.Play(changeAfterDelayClip);
            }
        }
    }


}
