/*
 * Drives a character's legacy Animation component from the clip names, speeds and flags in a
 * WalkAnimations asset. Walk, run and climb set a clip's playback speed to the movement speed
 * divided by a base speed. Jump, idle, attack and climb sequences chain clips with Invoke timers
 * that call methods of this class by name. Most entry points call CancelInvoke first, so starting
 * one sequence drops any pending step of another. isPlayingAttackAnimation blocks walk, run and
 * idle until endAttackAnimation clears it, and isMovementAnimation records whether the last
 * request was walk or run.
 */
using UnityEngine;

public class AnimationManager : MonoBehaviour
{
    /// <summary>
    /// Most methods dereference this without a null check, so it must be assigned before any play
    /// call.
    /// </summary>
    public WalkAnimations walking;
	public bool animationLocked;
	/// <summary>
	/// True once idle2 has started; playRandomIdle and endRandomIdle use it to choose between the
	/// two random idle lists.
	/// </summary>
	protected bool isIdlePhase2;
	public bool isPlayingAttackAnimation = false;
	/// <summary>
	/// Makes the speed scaling one-shot, so repeated calls cannot compound the multiplication.
	/// </summary>
	private bool hasAdjustedAnimationsForScale;
	
	protected bool isMovementAnimation = false;
    protected float maxVelocity = 1.0f;

	/// <summary>
	/// Scaling runs only when the asset asks for it; with no asset assigned this does nothing.
	/// </summary>
	public virtual void InitializeScale(float scale)
    {
        if (walking != null && walking.shouldAdjustAnimationsForScale)
        {
            adjustAnimationsForScale(scale);
        }
    }

    /// <summary>
    /// Playback speed is movement speed divided by a base speed, so scaling the bases slows clips
    /// for larger characters: walkBaseSpeed 1.5 with scale 2 becomes 3, and moving at 3 units per
    /// second then plays the walk at speed 1 instead of 2.
    /// </summary>
    public virtual void adjustAnimationsForScale(float scale)
    {	
		if(hasAdjustedAnimationsForScale)
		{
			return;
		}
		
		hasAdjustedAnimationsForScale = true;
		
        walking.climbBaseSpeed *= scale;
        walking.runBaseSpeed *= scale;
        walking.walkBaseSpeed *= scale;

        if (walking.movementAnimations != null && walking.movementAnimations.Count > 0)
        {
            for (int i = 0; i < walking.movementAnimations.Count; i++)
            {
                walking.movementAnimations[i].baseAnimationSpeed *= scale;
            }
        }
    }
    
    public virtual void playWalkAnimation(float speed, float maxSpeed)
    {
		// Returns early during an attack so the attack clip is not replaced.
		if(isPlayingAttackAnimation)
		{
			return;
		}
		
		if(!isMovementAnimation)
		{
			changeAnimationToMovement(maxSpeed);
		}
        
        // Drops pending idle, jump or random idle timers that would otherwise replace the walk
        // clip.
        CancelInvoke();
        
        // With divided walking, the speed ratio picks every movement entry whose band (minimum
        // exclusive, maximum inclusive) contains it. Speed 2 and maxSpeed 4 give 0.5, which
        // matches a 0.3 to 0.6 band but not a 0.5 to 0.8 band. If bands overlap, each match is
        // cross-faded and the last one in the list wins.
        if (walking.isWalkDivided)
        {
            float ratio = speed/maxSpeed;
            
            for(int i = 0; i < walking.movementAnimations.Count; i++)
            {
                if(ratio > walking.movementAnimations[i].characterSpeedMinimum && ratio <= walking.movementAnimations[i].characterSpeedMaximum)
                {
					if(isAnimationKeyOk(walking.movementAnimations[i].animationName))
					{
                    	// A clip with base speed 2 plays at double rate when the character moves
                    	// at 4.
                    	animation[walking.movementAnimations[i].animationName].speed = speed / walking.movementAnimations[i].baseAnimationSpeed;
                    	animation.CrossFade(walking.movementAnimations[i].animationName);
					}
                }
            }
        }
        else
        {
			if(isAnimationKeyOk(walking.walk))
			{
            	animation[walking.walk].speed = speed / walking.walkBaseSpeed;
            	animation.CrossFade(walking.walk);
			}
        }
    }
	
	#region Jump
    /// <summary>
    /// Clears the attack flag and cancels timers, including a pending endAttackAnimation. A jump
    /// therefore interrupts an attack and leaves walk and idle unblocked.
    /// </summary>
    public virtual void playJumpAnimation()
    {
		isMovementAnimation = false;
        CancelInvoke();
		
		isPlayingAttackAnimation = false;
		
        // A divided jump plays the start clip and hands over to the fly clip when the start clip
        // ends; a missing start clip goes straight to flying. A single jump clip has no fly phase.
        if(walking.isJumpDivided)
        {
			if(isAnimationKeyOk(walking.jumpStart))
			{
            	animation.CrossFade(walking.jumpStart, 0.04f);
            	Invoke("playJumpFlyingAnimation", animation[walking.jumpStart].length);
			}
			else
			{
				playJumpFlyingAnimation();
			}
        }
        else
        {
			if(isAnimationKeyOk(walking.jump))
			{
            	animation.CrossFade(walking.jump, 0.08f);
			}
        }
    }
    
    public virtual void playJumpEndAnimation()
    {
		isMovementAnimation = false;
		
        // IN CASE PEOPLE WANT DIVIDED ANIMATIONS
        if(walking.isJumpDivided)
        {
			if(isAnimationKeyOk(walking.jumpLand))
			{
				animation.Play(walking.jumpLand);
				// Idle starts 0.02 s before the landing clip ends, so a 0.5 s landing hands over
				// at 0.48 s.
				Invoke("playIdleAnimation", animation[walking.jumpLand].length - 0.02f);
			}
			else
			{
				playIdleAnimation();
			}
        }
        else
        {
           playIdleAnimation();
        }
    }
    
    public virtual void playJumpFlyingAnimation()
    {
		isMovementAnimation = false;
		
		if(isAnimationKeyOk(walking.jumpFly))
		{
        	animation.Play(walking.jumpFly);
		}
    }
	#endregion
	
	#region Idle
	/// <summary>
	/// Cross-fades to idle with no attack check, no timer cancel and no random-idle scheduling,
	/// unlike playIdleAnimation.
	/// </summary>
	public virtual void playSimpleIdleAnimation()
	{	
		isMovementAnimation = false;
		
		if(isAnimationKeyOk(walking.idle))
		{
			animation.CrossFade(walking.idle);
		}
	}
    
    /// <summary>
    /// Entry to the idle cycle. After idle, a delay leads either to a random idle or to the change
    /// to idle2, and endRandomIdle later returns to the matching phase.
    /// </summary>
    public virtual void playIdleAnimation()
    {
		if(isPlayingAttackAnimation)
		{
			return;
		}
		
		isMovementAnimation = false;
		
        CancelInvoke();        
        
		if(isAnimationKeyOk(walking.idle))
		{
			animation.CrossFade(walking.idle);
		}
	
        if (walking.isIdleDivided)
        {
            isIdlePhase2 = false;
            float randomDelay = 1.0f;
            // Random.value lies in 0 to 1, so this maps it linearly onto idleMinTimeRange to
            // idleMaxTimeRange; with 3 and 6, a value of 0.25 gives 3.75 s.
            float randomDelay2 = Random.value * (walking.idleMaxTimeRange - walking.idleMinTimeRange) + walking.idleMinTimeRange;
            
            if (walking.isIdleChangedAfterRandomTime)
            {
                randomDelay = Random.value * (walking.idleChangeMaxTimeRange - walking.idleChangeMinTimeRange) + walking.idleChangeMinTimeRange;
            }
            else
            {
                randomDelay = animation[walking.idle].length;
            }

            // The sooner event wins: with a random idle due at 4 s and the change at 7 s, the
            // random idle plays first, and endRandomIdle then schedules the change.
            if (walking.isIdleWithRandom && randomDelay2 < randomDelay)
            {
                Invoke("playRandomIdle", randomDelay2);
            }
            else
            {
                Invoke("playIdleChange", randomDelay);
            }
        }
        else if (walking.isIdleWithRandom)
        {
            float randomDelay2 = Random.value * (walking.idleMaxTimeRange - walking.idleMinTimeRange) + walking.idleMinTimeRange;
            Invoke("playRandomIdle", randomDelay2);
        }
    }
    
    public virtual void playIdleChange()
    {
		isMovementAnimation = false;
		
		CancelInvoke();
        
        // Each delayed idle step stops here while MoveState reports moving or flying, so a timer
        // that outlives the start of movement cannot replace it.
        if (MoveState.Instance.isMoving || MoveState.Instance.isFlying)
        {
            return;
        }
        
		if(isAnimationKeyOk(walking.idle1To2))
		{
        	animation.Play(walking.idle1To2);
       	 	// idle2 starts once the transition clip ends; without the transition clip it starts at
       	 	// once.
       	 	Invoke("playIdle2", animation[walking.idle1To2].length);
		}
		else
		{
			playIdle2();
		}
    }
    
    public virtual void playIdle2()
    {
		isMovementAnimation = false;
		
		CancelInvoke();
        
        if (MoveState.Instance.isMoving || MoveState.Instance.isFlying)
        {
            return;
        }
        
		if(isAnimationKeyOk(walking.idle2))
		{
        	animation.CrossFade(walking.idle2);
			// Phase 2 is recorded only when the idle2 clip actually plays.
			isIdlePhase2 = true;
		}
        
        if (walking.isIdle2WithRandom)
        {
            float randomDelay = Random.value * (walking.idleMaxTimeRange - walking.idleMinTimeRange) + walking.idleMinTimeRange;
            Invoke("playRandomIdle", randomDelay);
        }
    }
    
    public virtual void playRandomIdle()
    {
		isMovementAnimation = false;
		
		CancelInvoke();
        
        if (MoveState.Instance.isMoving || MoveState.Instance.isFlying)
        {
            return;
        }
        
        // Random.Range with ints excludes the upper bound, so the index runs from 0 to Count - 1;
        // count is always 0 here.
        int count = 0;
        if (isIdlePhase2)
        {
            int index = Random.Range(count, walking.randomIdles2.Count);
			if(isAnimationKeyOk(walking.randomIdles2[index]))
			{
            	animation.Play(walking.randomIdles2[index]);
            	// endRandomIdle runs when the chosen clip ends and returns to that phase's idle.
            	Invoke("endRandomIdle", animation[walking.randomIdles2[index]].length);
			}
        }
        else
        {
            int index = Random.Range(count, walking.randomIdles1.Count);
			if(isAnimationKeyOk(walking.randomIdles1[index]))
			{
            	animation.Play(walking.randomIdles1[index]);
            	Invoke("endRandomIdle", animation[walking.randomIdles1[index]].length);
			}
        }
    }

    public virtual void endRandomIdle()
    {
		isMovementAnimation = false;
		
		CancelInvoke();
        
        if (MoveState.Instance.isMoving || MoveState.Instance.isFlying)
        {
            return;
        }
        
        // In phase 2 the cycle continues only if idle2 has random idles; otherwise no clip or
        // timer is started.
        if (isIdlePhase2)
        {
            if (walking.isIdle2WithRandom)
            {
                float randomDelay = Random.value * (walking.idleMaxTimeRange - walking.idleMinTimeRange) + walking.idleMinTimeRange;
                Invoke("playRandomIdle", randomDelay);
                animation.CrossFade(walking.idle2);
            }
        }
        else if (walking.isIdleWithRandom)
        {
            float randomDelay = Random.value * (walking.idleMaxTimeRange - walking.idleMinTimeRange) + walking.idleMinTimeRange;
            // In phase 1 with divided idle, the next step is always the change to idle2, delayed
            // as in playIdleAnimation. Without division, idle is followed by another random idle.
            if (walking.isIdleDivided)
            {
                if (walking.isIdleChangedAfterRandomTime)
                {
                    randomDelay = Random.value * (walking.idleChangeMaxTimeRange - walking.idleChangeMinTimeRange) + walking.idleChangeMinTimeRange;
                }
                else
                {
                    randomDelay = animation[walking.idle].length;
                }

                Invoke("playIdleChange", randomDelay);
                animation.CrossFade(walking.idle);
            }
            else
            {
                animation.CrossFade(walking.idle);
                Invoke("playRandomIdle", randomDelay);
            }
        }
    }
	#endregion
	
	#region Run
    /// <summary>
    /// Uses the same gating as walk, with one run clip scaled by runBaseSpeed.
    /// </summary>
    public virtual void playRunAnimation(float speed, float maxSpeed)
    {
		if(isPlayingAttackAnimation)
		{
			return;
		}
		
		if(!isMovementAnimation)
		{
			changeAnimationToMovement(maxSpeed);
		}
        
		if(isAnimationKeyOk(walking.run))
		{
        	animation[walking.run].speed = speed / walking.runBaseSpeed;
        	animation.CrossFade(walking.run);
		}
    }
	#endregion

	/// <summary>
	/// Guard used before clip lookups. It returns true only for a non-empty name that exists on the
	/// Animation component, whose indexer yields null for unknown names.
	/// </summary>
	public virtual bool isAnimationKeyOk(string animationName)
	{
		
		if(animationName == null || animationName == string.Empty)
		{
			return false;
		}
		else if(animation[animationName] == null)
		{
			return false;
		}
		else
		{
			return true;
		}
	}
	
	#region Climb
	
    /// <summary>
    /// Returns how long the caller should wait before the next climb step. A divided start fades
    /// over a third of its length, so a 0.9 s clip fades over 0.3 s and returns 0.9. Otherwise it
    /// fades to the climb middle clip, or to walk if that clip is missing, and returns defaultTime.
    /// </summary>
    public virtual float playClimbStartAnimation(float defaultTime)
    {
		isMovementAnimation = false;
		CancelInvoke();
        if(walking.isClimbDivided && isAnimationKeyOk(walking.climbStart))
        {
			float animationLength = animation[walking.climbStart].length;
            animation.CrossFade(walking.climbStart, animationLength / 3 );
            return (animationLength + 0);
        }
        else
        {
			if(isAnimationKeyOk(walking.climbMiddle))
			{
            	animation.CrossFade(walking.climbMiddle, defaultTime);
			}
			else
			{
				animation.CrossFade(walking.walk, defaultTime);
			}
            return defaultTime;
        }
    }
    
    /// <summary>
    /// Called repeatedly to retune the climb rate. Pass crossFade true only when the middle clip
    /// should be brought in; other calls just change its speed.
    /// </summary>
    public virtual void playClimbAnimation(float speed, bool crossFade)
    {
		isMovementAnimation = false;
        CancelInvoke();
		if(isAnimationKeyOk(walking.climbMiddle))
		{
        	animation[walking.climbMiddle].speed = speed / walking.climbBaseSpeed;
        	if(crossFade)
        	{
            	animation.CrossFade(walking.climbMiddle);
        	}
		}
    }
    
    /// <summary>
    /// Returns the end clip's length. When there is no end clip or climbing is not divided, it
    /// fades to idle over defaultTime and returns that value.
    /// </summary>
    public virtual float playClimbEndAnimation(float defaultTime)
    {
		isMovementAnimation = false;
        CancelInvoke();
		if(walking.isClimbDivided && isAnimationKeyOk(walking.climbEnd))
		{
			float animationLength = animation[walking.climbEnd].length;
            animation.Play(walking.climbEnd);
            return (animationLength + 0);
        }
        else
        {
			animation.CrossFade(walking.idle, defaultTime);
            return defaultTime;
        }
    }
	
	#endregion
	
    /// <summary>
    /// Picks a random attack, or the first one when randomness is off. A name that fails
    /// isAnimationKeyOk plays nothing and leaves the attack flag unset.
    /// </summary>
    public virtual void playAttackAnimation()
    {
        isMovementAnimation = false;
       
        if (walking.isAttackAnimRandom)
        {   
            int count = walking.attackAnimations.Count;
            count = Random.Range(0, count);
			if(isAnimationKeyOk(walking.attackAnimations[count]))
			{
            	actualPlayAttackAnimation(walking.attackAnimations[count]);
			}
        }
        else if(isAnimationKeyOk(walking.attackAnimations[0]))
		{
            actualPlayAttackAnimation(walking.attackAnimations[0]);
        }
    }

    /// <summary>
    /// index must lie within attackAnimations.
    /// </summary>
    public virtual void playAttackAnimation(int index)
    {
        isMovementAnimation = false;
        if(isAnimationKeyOk(walking.attackAnimations[index]))
		{
            actualPlayAttackAnimation(walking.attackAnimations[index]);
		}
    }
    
    /// <summary>
    /// Sets the flag that blocks walk, run and idle, and schedules endAttackAnimation 0.003 s
    /// before the clip ends. Cancelling first removes idle timers that would fire mid-attack.
    /// </summary>
    public virtual void actualPlayAttackAnimation(string animName)
    {
        isMovementAnimation = false;
        CancelInvoke();
        isPlayingAttackAnimation = true;
        animation.CrossFade(animName, 0.08f);
        Invoke("endAttackAnimation", (animation[animName].length - 0.003f));
    }
    
    public virtual void endAttackAnimation()
    {
        // The flag is cleared first because playIdleAnimation returns early while it is set.
        isPlayingAttackAnimation = false;
        playIdleAnimation();
    }
    
	/// <summary>
	/// Leaves isPlayingAttackAnimation untouched while cancelling its end timer. After an
	/// interrupted attack, walk, run and idle stay blocked until a jump or a later attack's end
	/// clears the flag.
	/// </summary>
	public virtual void endAllAnimations()
    {
        CancelInvoke();
        animation.Stop();
		isMovementAnimation = false;
    }
    
    public virtual void endAllInvokes()
    {
        CancelInvoke();
    }
    
    /// <summary>
    /// Walk and run call this only when the previous request was not movement; the other play
    /// methods reset the flag, so the next walk or run calls it again.
    /// </summary>
    public virtual void changeAnimationToMovement(float maximumSpeed)
    {
        maxVelocity = maximumSpeed;
		isMovementAnimation = true;
    }
}
