/*
 * Spawns up to ten balloon instances as children of this object, each scaled to 0.003 of the
 * prefab size, with an optional sound. Each spawn turns off the trigger collider and starts three
 * timed coroutines. After 1.25 s the pump clip is attached to the balloon and played. After the
 * clip length plus 1.25 s, a small random push is applied and the collider is turned back on.
 */
using System;
using UnityEngine;
using System.Collections;

public class BalloonFactory : MonoBehaviour {
	private const int SPAWN_CAP = 10;
	private const float FORCE_MULTIPLIER = 0.5f;
	public UnityEngine.Object BalloonPrefab;
	public Transform spawnPosition;
	public AnimationClip pumpAnimation;
	public AnimationSoundSerialized sound;
	public Collider triggerCollider;
	public bool playSound = true;
	
	/// <summary>
	/// Counts spawns over this component's lifetime and is only ever increased, so the cap of ten
	/// is permanent.
	/// </summary>
	private int spawnedQuota = 0;
	private Transform _transform;
	private AudioSource audioSource;
	
	
	void Start(){
		_transform = transform;
		audioSource = audio;
	}
	
	public void spawnBalloon() {
		if ( spawnedQuota < SPAWN_CAP ) {
			spawnedQuota++;
			GameObject gO = (GameObject) Instantiate(BalloonPrefab,spawnPosition.position,Quaternion.identity);
			gO.transform.parent = _transform;
			gO.transform.localScale = Vector3.one * 0.003f;
			if(playSound){
				playBalloonSound();
			}
			if(triggerCollider != null){
				triggerCollider.enabled = false;
			}
			// The collider stays off until the pump animation has finished; e.g. a 2 s clip keeps
			// it off for 3.25 s.
			StartCoroutine(reenableCollider(pumpAnimation.length + 1.25f));
			StartCoroutine(playPumpAnimation(gO,1.25f));
			StartCoroutine(addBalloonForce(gO,pumpAnimation.length + 1.25f));
		}
	}
	
	private void playBalloonSound(){
		if (sound == null) {
			return;
		}
		// Plays through this object's own AudioSource when one exists, otherwise at this object's
		// position.
		if (audioSource != null) {
			CharacterSounds.playCustomSound(sound,audioSource);
		} else {
			CharacterSounds.playCustomSound(sound, _transform.position);
		}
	}
	
	public IEnumerator reenableCollider(float delay){
		yield return new WaitForSeconds(delay);
		if(triggerCollider != null){
			triggerCollider.enabled = true;
		}
	}
	public IEnumerator playPumpAnimation(GameObject balloon, float delay){
		yield return new WaitForSeconds(delay);
		if(balloon != null){
			Animation _animation = balloon.AddComponent<Animation>();
			_animation.AddClip(pumpAnimation,"pump");
			_animation.clip = _animation.GetClip("pump");
			_animation.Play("pump");
		}
	}
	
	private IEnumerator addBalloonForce(GameObject balloonObject, float delay){
		yield return new WaitForSeconds(delay);
		if(balloonObject != null){
			Rigidbody _rigidbody = balloonObject.GetComponentInChildren<Rigidbody>();
			if(_rigidbody != null){
				// After the 0.5 multiplier the horizontal components fall in -0.25..0.25 and the
				// vertical one in -0.05..0.05, giving a slight random drift.
				_rigidbody.AddForce((UnityEngine.Random.Range(0,1f) - 0.5f) * FORCE_MULTIPLIER,(UnityEngine.Random.Range(0,0.2f) - 0.1f) * FORCE_MULTIPLIER,(UnityEngine.Random.Range(0,1f) - 0.5f) * FORCE_MULTIPLIER);
			}		
		}
	}
	
	
	
}
