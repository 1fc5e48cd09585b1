using UnityEngine;

public class PlaySoundOnTouch : MonoBehaviour {
	
	public string soundToPlay;
	public string soundGroup;

	// Use this for initialization
	void Start () {
		
	}
	
	public void playRandomSoundFromGroup(){
		// The sound plays at the origin.
		SoundManager.PlayCappedSFX(SoundManager.LoadFromGroup(soundGroup), soundGroup, SoundManager.Instance.volumeSFX, SoundManager.Instance.pitchSFX, new Vector3());
	}

	public void playSpecificSound(){
		SoundManager.PlaySFX(soundToPlay);
	}

}
