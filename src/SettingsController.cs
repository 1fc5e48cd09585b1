/*
 * Loads stored settings into the settings screen's receiver groups, reads the edited values back
 * on exit, stores them and applies them. Start nulls each group whose enabled flag is off, so
 * later inits and reads skip it and its field keeps the stored value. exit runs readSettings, then
 * saveSettings, which writes prefs and calls applySettings, then loads the main menu.
 * applySettingsFromPrefs applies the stored values once per run.
 */
using UnityEngine;

/// <summary>
/// I know too many hacks in here. Main idea behind this design is that it should allow 
/// to play with setting without frequent scene reloads
/// </summary>
public class SettingsController : MonoBehaviour {
	
	/// <summary>
	/// Static, so it outlives scene loads and limits applySettingsFromPrefs to one call per run.
	/// </summary>
	private static bool isInited = false;
	
	public SettingsGUIReceiverParent GameSound;
	public SettingsGUIReceiverParent GameMusic;
	public SettingsGUIReceiverParent GameQuality;
	public SettingsGUIReceiverParent GameSensitivity;
	public SettingsGUIReceiverParent GameEveryplay;
	
	public int		Quality;
	public int		EveryPlay;
	public	bool	GameSoundEnabled = true;
	public	bool	GameMusicEnabled = true;
	public	bool	GameQualityEnabled = true;
	public	bool	GameSensitivityEnabled = true;
	public	bool	GameEveryplayEnabled = true;
	public float	SoundVolume = 1f;
	public float	MusicVolume = 1f;
	public float	Sensitivity = 0.5f;
	
	// Use this for initialization
	void Start () {
		if( !GameSoundEnabled )
			GameSound = null;
		
		if( !GameMusicEnabled )
			GameMusic = null;
		
		if( !GameQualityEnabled )
			GameQuality = null;
		
		if( !GameSensitivityEnabled )
			GameSensitivity = null;
		
		if( !GameEveryplayEnabled )
			GameEveryplay = null;
		
		loadSettings();
		
		if( GameSound != null )	
			GameSound.init(SoundVolume);
		
		if( GameMusic != null )	
			GameMusic.init(MusicVolume);
		
		if( GameQuality != null )	
			GameQuality.init(Quality);
		
		if( GameSensitivity != null )
			GameSensitivity.init(Sensitivity);
		
		if( GameEveryplay != null )
			GameEveryplay.init(EveryPlay);
	}
	
	private void readSettings() {
		if( GameSound != null )
			SoundVolume = GameSound.floatValue;
		
		if( GameMusic != null )
			MusicVolume = GameMusic.floatValue;
		
		// Groups store every value as a float, so whole numbers come back by truncation, for
		// example 2.0 becomes quality level 2.
		if( GameQuality != null )
			Quality = (int)GameQuality.floatValue;
		
		if( GameSensitivity != null )
			Sensitivity = GameSensitivity.floatValue;
		
		if( GameEveryplay != null )
			EveryPlay = (int)GameEveryplay.floatValue;
	}
	
	private void loadSettings() {
		MusicVolume = PrefsKeysMain.getMusicVolume(1f);
		SoundVolume = PrefsKeysMain.getSoundVolume(1f);
		Quality = PrefsKeysMain.getQuality(0);
		// The Everyplay group uses 1 for on and 0 for off, matching the checkbox receiver's
		// mapping.
		EveryPlay = PrefsKeysMain.getReplaysOn() ? 1 : 0;
	}
	
	private void saveSettings() {
		PrefsKeysMain.setMusicVolume(MusicVolume);
		PrefsKeysMain.setSoundVolume(SoundVolume);
		PrefsKeysMain.setQuality(Quality);
		PrefsKeysMain.setReplaysOn(EveryPlay == 1 ? true : false);
		applySettings(MusicVolume, SoundVolume, Quality, EveryPlay == 1 ? true : false);
	}
	
	public static void applySettings(float musicVolume_, float soundVolume_, int qualityLevel_, bool enableEveryplay_) {
		// Sound is muted only at exactly zero volume; any other value unmutes it.
		SoundManager.MuteSFX(soundVolume_ == 0f ? true : false);
		QualitySettings.SetQualityLevel(qualityLevel_);
		PrefsKeysMain.setReplaysOn(enableEveryplay_);
	}
	
	public static void applySettingsFromPrefs() {
		if(isInited == false) {
			applySettings(PrefsKeysMain.getMusicVolume(1f), PrefsKeysMain.getSoundVolume(1f), PrefsKeysMain.getQuality(0), PrefsKeysMain.getReplaysOn(false));
			isInited = true;
		}
	}
	
	public void exit() {
		readSettings();
		saveSettings();
		Application.LoadLevel(SceneManager.mainMenu);
	}	
}
