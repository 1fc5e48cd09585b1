/*
 * Plays a character's interaction animations (scratching, eating, focus, sleep, idle) on the
 * legacy Animation component, using the sibling AnimationManager to check clip keys and cancel its
 * pending invokes. Scratch and eat are split into start, middle and end phases: the start and
 * middle methods return times the caller can wait before the next phase, and the end phase plays
 * only when the interaction is marked as divided. Most play methods first cancel invokes on both
 * components, so a queued backToIdle cannot cut into the new clip.
 */
using UnityEngine;

[RequireComponent(typeof(AnimationManager))]
public class InteractionAnimationManager : MonoBehaviour {

	public InteractionAnimations interaction;
	
	AnimationManager animationManager;
	
	/// <summary>
	/// Sets playback speed once for each scratch and eat clip that exists; missing keys are
	/// skipped.
	/// </summary>
	void Awake(){
		animationManager = gameObject.GetComponent<AnimationManager>();
		if(animationManager.isAnimationKeyOk(interaction.scratchStart))
			animation[interaction.scratchStart].speed = interaction.scratchSpeed;
		
		if(animationManager.isAnimationKeyOk(interaction.scratchMiddle))
			animation[interaction.scratchMiddle].speed = interaction.scratchSpeed;
		
		if(animationManager.isAnimationKeyOk(interaction.scratchEnd))
			animation[interaction.scratchEnd].speed = interaction.scratchSpeed;
		
		if(animationManager.isAnimationKeyOk(interaction.eatStart))
			animation[interaction.eatStart].speed = interaction.eatSpeed;
		
		if(animationManager.isAnimationKeyOk(interaction.eatMiddle))
			animation[interaction.eatMiddle].speed = interaction.eatSpeed;
		
		if(animationManager.isAnimationKeyOk(interaction.eatEnd))
			animation[interaction.eatEnd].speed = interaction.eatSpeed;
	}

	public void startInteraction(){
		//stop all animations before interacting
		animationManager.endAllInvokes();
	}
	
	public void playMoveAnimation(float speed, float maxSpeed){
		endAllInvokes();
		animationManager.playWalkAnimation(speed, maxSpeed);
	}

	/// <summary>
	/// Uses the character's RUN_SPEED as the maximum when stats are present, else 1; unlike the
	/// two-argument overload it does not cancel pending invokes.
	/// </summary>
	public void playMoveAnimation(float speed){
		float maxSpeed = 1f;
		CharacterStats stats = gameObject.GetComponent<CharacterStats>();
		if(stats && stats.walkStats){
			maxSpeed = stats.walkStats.data.RUN_SPEED;
		}
		animationManager.playWalkAnimation(speed, maxSpeed);
	}

	/// <summary>
	/// Returns the wait before the middle phase. If the interaction is divided and all three clips
	/// exist, the start clip's length is returned and it fades in over a third of that (a 1.5 s
	/// clip fades in 0.5 s). Otherwise the middle clip fades in and defaultCrossfadeTime is
	/// returned; with no middle clip either, all animation stops and the default is still returned.
	/// </summary>
	public float playScratchStartAnimation(float defaultCrossfadeTime, float totalTime){
		endAllInvokes();
		
		float result = defaultCrossfadeTime;
		//if it has a scratch start anim, play it, then wait for it to finish, then play the middle and stop it later
		if(interaction.isScratchDivided && animationManager.isAnimationKeyOk(interaction.scratchStart) && animationManager.isAnimationKeyOk(interaction.scratchEnd) && animationManager.isAnimationKeyOk(interaction.scratchMiddle)){
			result = animation[interaction.scratchStart].length;
			animation.CrossFade(interaction.scratchStart, result/3f);
		}
		//if it doesn't, play the middle animation
		else if(animationManager.isAnimationKeyOk(interaction.scratchMiddle)){
			animation.CrossFade(interaction.scratchMiddle, defaultCrossfadeTime);
		}
		//no scratch animation at all
		else{
			animation.Stop();
		}
		return result;
	}

	/// <summary>
	/// Returns how long to keep the middle phase running: for a divided interaction the end clip's
	/// length is subtracted so the end clip fits inside the total, e.g. 5 s with a 1.2 s end clip
	/// gives 3.8 s.
	/// </summary>
	public float playScratchAnimation(bool crossFade, float duration){
		endAllInvokes();
		
		if(animationManager.isAnimationKeyOk(interaction.scratchMiddle)){
			if(crossFade){
				animation.CrossFade(interaction.scratchMiddle);
			}
			else{
				animation.Play(interaction.scratchMiddle);
			}
		}
		//if the scratch animation is divided, take away the end animation's length from the duration
		if(interaction.isScratchDivided && animationManager.isAnimationKeyOk(interaction.scratchEnd)){
			duration -= animation[interaction.scratchEnd].length;
		}
		return duration;
	}

	/// <summary>
	/// Plays nothing when the interaction is not divided or has no end clip.
	/// </summary>
	public void playScratchEndAnimation(bool crossFade, float defaultCrossFadeTime){
		endAllInvokes();
		
		//end the scratch
		if(interaction.isScratchDivided && animationManager.isAnimationKeyOk(interaction.scratchEnd)){
			if(crossFade){
				animation.CrossFade(interaction.scratchEnd, defaultCrossFadeTime);
			}
			else{
				animation.Play(interaction.scratchEnd);
			}
		}
	}

	/// <summary>
	/// Same clip selection and return value as playScratchStartAnimation, using the eat clips.
	/// </summary>
	public float playEatStartAnimation(float defaultCrossfadeTime, float totalTime){
		endAllInvokes();
		
		float result = defaultCrossfadeTime;
		//if it has an eat start anim, play it, then wait for it to finish, then play the middle and stop it later
		if(interaction.isEatDivided && animationManager.isAnimationKeyOk(interaction.eatStart) && animationManager.isAnimationKeyOk(interaction.eatEnd) && animationManager.isAnimationKeyOk(interaction.eatMiddle)){
			result = animation[interaction.eatStart].length;
			animation.CrossFade(interaction.eatStart, result/3f);
		}
		//if it doesn't, play the middle animation
		else if(animationManager.isAnimationKeyOk(interaction.eatMiddle)){
			animation.CrossFade(interaction.eatMiddle, defaultCrossfadeTime);
		}
		//no eat animation at all
		else{
			animation.Stop();
		}
		return result;
	}
	
	/// <summary>
	/// As in playScratchAnimation, the eat end clip's length is subtracted when eating is divided.
	/// </summary>
	public float playEatAnimation(bool crossFade, float duration){
		endAllInvokes();

		if(animationManager.isAnimationKeyOk(interaction.eatMiddle)){
			if(crossFade){
				animation.CrossFade(interaction.eatMiddle);
			}
			else{
				animation.Play(interaction.eatMiddle);
			}
		}
		//if the eat animation is divided, take away the end animation's length from the duration
		if(interaction.isEatDivided && animationManager.isAnimationKeyOk(interaction.eatEnd)){
			duration -= animation[interaction.eatEnd].length;
		}
		return duration;
	}
	
	public void playEatEndAnimation(bool crossFade, float defaultCrossFadeTime){
		endAllInvokes();
		
		//end the eating
		if(interaction.isEatDivided && animationManager.isAnimationKeyOk(interaction.eatEnd)){
			if(crossFade){
				animation.CrossFade(interaction.eatEnd, defaultCrossFadeTime);
			}
			else{
				animation.Play(interaction.eatEnd);
			}
		}
	}

	/// <summary>
	/// Cancels invokes on the AnimationManager and on this component, including a pending
	/// backToIdle.
	/// </summary>
	public void endAllInvokes(){
		animationManager.endAllInvokes();
		CancelInvoke();
	}

	public void endAllAnimations(){
		animationManager.endAllAnimations();
		CancelInvoke();
	}

	public void playStartAnimation(){
		endAllInvokes();
		if(animationManager.isAnimationKeyOk(interaction.start)){
			animation.CrossFade(interaction.start, 0.1f);
		}
	}

	/// <summary>
	/// Random.Range with int bounds excludes the maximum, so every list index is valid. A known
	/// clip returns to menu idle after its own length, an unknown key goes to idle at once, and an
	/// empty or null list leaves the current animation alone.
	/// </summary>
	public void playFocusAnimation(float baseTime){
		endAllInvokes();
		string targetKey = string.Empty;
		if(interaction.focusAnimations != null && interaction.focusAnimations.Count > 0){
			targetKey = interaction.focusAnimations[Random.Range(0, interaction.focusAnimations.Count)];
		}
		//no focus animation for this character
		else{
			return;
		}
		
		if(animationManager.isAnimationKeyOk(targetKey)){
			animation.CrossFade(targetKey, 0.25f);
			Invoke("backToIdle", animation[targetKey].length);
		}
		else{
			backToIdle();
		}
	}

	public void backToIdle(){
		playMenuIdleAnimation();
	}

	public void playMenuIdleAnimation(){
		if(animationManager.isAnimationKeyOk(interaction.menuIdle)){
			animation.CrossFade(interaction.menuIdle, 0.15f);
		}
	}

	public void playSleepAnimation(){
		endAllInvokes();
		if(animationManager.isAnimationKeyOk(interaction.sleep)){
			animation.CrossFade(interaction.sleep, 0.8f);
		}
	}

	public void playHitAnimation(){
		animationManager.playAttackAnimation();
	}

	public AnimationManager getAnimationManager(){
		return animationManager;
	}
}
