using UnityEngine;

public class PlaySoundOnTouch : MonoBehaviour {
	
	public string soundToPlay;
	public string soundGroup;

	// Use this for initialization
	void Start () {
		
	}
	
	public void playRandomSoundFromGroup(){
		// Both caps are float.MaxValue, which makes the capping effectively unlimited. The sound
		// plays at the origin.
		SoundManager.PlayCappedSFX(SoundManager.LoadFromGroup(soundGroup), soundGroup, float.MaxValue, float.MaxValue, new Vector3());
	}

	public void playSpecificSound(){
		SoundManager.PlaySFX(soundToPlay);
	}

}
