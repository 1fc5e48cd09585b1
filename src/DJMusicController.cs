/*
 * At wake, plays this object's DJ audio when the sound volume is not zero. With sound at zero and
 * music on, it removes that audio source and hands playback to the music player, unmuted.
 */
using UnityEngine;

public class DJMusicController : MonoBehaviour {
	public MusicPlayer musicPlayer;
	private bool musicOn;
	// Use this for initialization
	void Awake () {
		if (PrefsKeysMain.getMusicVolume (0) > 0) {
			musicOn = true;
		} else {
			musicOn = false;
		}
		if (PrefsKeysMain.getSoundVolume (0) == 0) {
			if(musicOn){
				turnOffMusic();
			}
		} else {
			playDJMusic();
		}
	}
	
	public void turnOffMusic(){
		Destroy (audio);
		if (musicOn) {
			musicPlayer.playMusic();
			musicPlayer.audio.mute = false;
		}
	}
	
	public void playDJMusic(){
		audio.Play ();
	}
}
