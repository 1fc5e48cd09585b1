/*
 * Plays background music on this object's AudioSource. When tryToReplace is set, a clip loaded
 * from Resources replaces the current one, and playback starts only if the stored music volume is
 * above zero. A menu player survives scene loads. It stops when a scene listed as a gameplay level
 * loads, and restarts after any other load if nothing is playing.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour {
	
	public bool testPlayMusic = false;
	public bool menuMusicPlayer = false;
	public bool playMusicOnStart = false;
	public bool tryToReplace = true;
	
	public string pathToFullMusic = "Music/175_full_clowning-around_0105";
	
	public string fullMusicClip = "175_full_clowning-around_0105";
	public string fullMusicBundle = "MusicBundle";
	
	public void playMusic () {
		if(tryToReplace) {
			Object obj = (Object)Resources.Load(pathToFullMusic);
			if(obj != null) {			
				AudioClip newClip = (AudioClip)obj;
				if(newClip != null) {
					audio.clip = newClip;
				}
			}
		}
		if(PrefsKeysMain.getMusicVolume() > 0f)
			audio.Play();
	}
	
	public void stopMusic() {
		audio.Stop();
	}
	
	
	void Start() {
		if(menuMusicPlayer) {
			DontDestroyOnLoad(gameObject);	
		}
		 
		if(playMusicOnStart) {
			playMusic();	
		}
	}
	
	void OnLevelWasLoaded(int level) {
		if(menuMusicPlayer) {
			for(int i = 0; i < Levels.Instance.levels.Count; i++) {
				if(Application.loadedLevelName == Levels.Instance.levels[i].sceneName) {
					stopMusic();	
					return;
				}
			}
			
			if(!audio.isPlaying) {
				playMusic();	
			}
		}
	}
}
