using UnityEngine;
public class ChunkSoundOnCollision: MonoBehaviour {
	public Points.materialType soundOnCollision;
	public float maxVolumeSpeed=5; // maximum volume value
	public float timeBetweenSounds=1;  // time that there should pass since the last time we play a sound
	private float last_time;  // last time we played a sound since it was not playing constanty
	
	/// <summary>
	/// The sound volume is the squared relative speed capped at maxVolumeSpeed, e.g. speed 2 gives
	/// 4/5 = 0.8 with the default 5.
	/// </summary>
	void OnCollisionEnter(Collision col) {
		if(!GameState.Instance.initializedScene) return;
		//determine velocity to determine volume
		float vel=col.relativeVelocity.sqrMagnitude;
		if(vel>maxVolumeSpeed) {
			vel=maxVolumeSpeed;
		}
		tryToPlaySound(vel/maxVolumeSpeed);
	}
	
	public void playSound(float vol) {
	    SoundManager.PlayCappedSFX(
			SoundManager.LoadFromGroup(soundOnCollision.ToString())
				, Points.soundCappedID
				, SoundManager.GetVolumeSFX() * vol
					, SoundManager.GetPitchSFX(), transform.position);
		last_time = Time.time;
	}
	
	protected void tryToPlaySound(float vol) {
		// Even the lightest hit plays at 15% volume at least.
		if(vol < 0.15f) vol = 0.15f;
		// At most one sound per timeBetweenSounds seconds for each chunk.
		if(Time.time>last_time+timeBetweenSounds) {
			last_time = Time.time;
			playSound(vol);
	  }
	}

}
