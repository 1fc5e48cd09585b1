/*
 * Drives a multiplayer level from load to play and back out. initialize stores the music player
 * and schedules actualSceneInitialized after a delay taken from QualityController. That method
 * hides the loading screen, starts the music and schedules actualGameStart two seconds later.
 * actualGameStart resets time scale and audio, reloads resources, finds the tagged player and
 * shows the HUD. The quit methods leave the network room, save level timing, unload the level and
 * load the next scene. A static Instance lets other scripts reach the controller.
 */
using UnityEngine;

/*
 This script manages the flow for the game play sequence.
*/
public class MultiplayerGameflowController : MonoBehaviour {

    private static MultiplayerGameflowController instance;

    private MovementController moveController;
    public MovementController MoveController {
            get {
                return moveController;
            }
        }

    private NetworkGameStateMachine gameStateMachine;
    private GameGUIController guiController;

    private GameObject playerObject;

    private MusicPlayer musicPlayer;

    private float timeToInitializeGame = 1f;
    private float timeToStartGameForCoroutine = 1f;

    private float startTime = 0f;
    private float currentTime = 0f;
    private int currentCountdown = 0;
        
    public PanelAnimationInfo MultiplayerQuitPanel;

    /// <summary>
    /// Resolves lazily to the component on a GameObject named exactly
    /// MultiplayerGameflowController, and returns null if there is none.
    /// </summary>
    public static MultiplayerGameflowController Instance {
        get {
            if (instance == null) {
                GameObject controller = GameObject.Find("MultiplayerGameflowController");
                if (controller != null) {
                    MultiplayerGameflowController scProxy = controller.GetComponent<MultiplayerGameflowController>();
                    if (scProxy != null) {
                        instance = scProxy;
                    }
                }
            }
            return instance;
        }
    }

    // Use this for initialization
    void Awake () {
        moveController = (MovementController)FindObjectOfType(typeof(MovementController));
        gameStateMachine = (NetworkGameStateMachine)FindObjectOfType(typeof(NetworkGameStateMachine));
        guiController = (GameGUIController)FindObjectOfType(typeof(GameGUIController));
        // A controller already found through Instance is kept; only the first Awake claims the
        // slot.
        if (instance == null) {
            instance = this;
        }

		// If you've just bought a character and you weren't playing with buying to upgrade
		if (PrefsKeys.getBoughtNotPlayed()) {
			// The flag is cleared before reporting, so this report is made once per purchase. It
			// carries code 1, the selected character's display name and the active level.
			PrefsKeys.setBoughtNotPlayed(false);

			AnalyticsTutorials.timeToUpgradeLevelOpenedAfter(1, MainCharacters.Instance.characters[PrefsKeys.getSelectedStuff(
				PrefsKeys.StuffType.Character, 0)].displayName, Levels.Instance.getActiveLevel());
		}

		// check whether player has just bought a character in quest for level to open,
		// or due to intentional playing with buying to get to the next character
		if (PrefsKeys.getcollectLevelLaunchedAfterTimeToUpgrade())
		{
			int index = PrefsKeys.getCharacterForceToBuyIndex();
			if (index == 1) {
				// player launched the level by 'collect 5 to open' button, doesn't count toward our statistics
			} else if (index == 2) {
				// player didn't collect particles to get to next level.
				// it will be interested to know how do they wait on the timer
				AnalyticsTutorials.timeToUpgradeLevelOpenedAfter(2, MainCharacters.Instance.characters[PrefsKeys.getSelectedStuff(
					PrefsKeys.StuffType.Character, 0)].displayName, Levels.Instance.getActiveLevel());
			}

			// Both flags are reset whatever the index was, so the next launch is not counted
			// again.
			PrefsKeys.setCollectLevelLaunchedAfterTimeToUpgrade(false);
			PrefsKeys.setCharacterForceToBuyIndex(-1); // nothing
		}
    }
        
    public void initialize(MusicPlayer music) {
        musicPlayer = music;
        invokeInitializationSaved(QualityController.Instance.getTimeToLaunchGame());
    }
    
    public void invokeInitializationSaved(float timeToInitialize) {
        timeToInitializeGame = timeToInitialize;
        startTime = Time.realtimeSinceStartup;
        // Invoke resolves the method by its string name, so renaming actualSceneInitialized breaks
        // this call without a compile error.
        Invoke("actualSceneInitialized", timeToInitialize);
            
    }
    
    public void invokeGameStart(float timeToStartGame) {
        timeToStartGameForCoroutine = timeToStartGame;
        Invoke("actualGameStart", timeToStartGameForCoroutine);
    }

    public void actualGameStart() {
        Time.timeScale = 1f;

        PrefsKeysMain.setFirstLaunch(false);

        MoveState.Instance.currentMoveState = MoveState.moveState.Walk;

        LevelStatsManager.Instance.startCountingTime();

        Time.timeScale = 1f;
        AudioListener.volume = 1f;
        AudioListener.pause = false;

        if (moveController == null) {
            moveController = (MovementController)FindObjectOfType(typeof(MovementController));
        }

        if (guiController == null) {
            guiController = (GameGUIController)FindObjectOfType(typeof(GameGUIController));
        }
        
        moveController.endMove(Vector2.zero);

        // reset resources
        GameplayResources.Instance.LoadFromPrefs();

        // Resources are reloaded from prefs first, so the HUD shows the saved gold and gems.
        guiController.setResources(
            GameplayResources.Instance.Gold, GameplayResources.Instance.Gems);

        // The player is looked up by the Player tag each time the game starts.
        playerObject = GameObject.FindGameObjectWithTag("Player");
        moveController.setPlayerObject(playerObject);

        // The timer text comes from currentTime; a value of 0 shows 00:00.
        guiController.updateTimer(formatTime(currentTime), Color.white);
        
        // The round timer is shown only while the network state machine is in the Round state.
        bool roundTimeVisible = ((gameStateMachine.CurrentState == NetworkGameState.Round) ? true : false);
        guiController.showHud(true, roundTimeVisible, false, true);
        guiController.updatePoints(0);

        LevelStatsManager.Instance.startLevelStats();
        
        AchievementsController.Instance.UpdateWithLevelStart();
    }

    void actualSceneInitialized() {
        if (PrefsKeysMain.getMusicVolume() > 0 && musicPlayer != null) {
            musicPlayer.playMusic();
        }

        guiController.hideMainLoading();
        MoveState.Instance.currentMoveState = MoveState.moveState.Walk;
        
        TimeToUpgradeController.checkConditions(GameplayResources.Instance.Gold);

        GameState.Instance.initializedScene = true;

        // Schedules actualGameStart 2 seconds after scene setup, again by string name.
        invokeGameStart(2f);
        MoveState.Instance.isMoving = true;
    }

    static string formatTime(float time) {
    
        // Example: 125.7 gives 2 minutes and 5.7 seconds, truncated to 5, so the result is 02:05.
        // Minutes over 99 print with three digits.
        int intTime = (int)time;
        
        int minutes = intTime / 60;
        float seconds = time % 60;

        int intSeconds = (int)seconds;
        
        string formattedTime = minutes.ToString("00") + ":" + intSeconds.ToString("00");

        return formattedTime;
    }
  
    public void showTimmer(bool show) {
        guiController.showHud(true, true, false);
    }   
    
    void hideShop() {
        guiController.showResources(false);
    }


    public void restartRound() {
        // Resets both the stored point total and the HUD display to 0.
        PointController.Instance.Points = 0;
        guiController.updatePoints(0);     
    }

    public void showCountdown(string value) {
        guiController.showCountDown(value);
    }

    public void showHUD(bool show, bool round = true) {
        if (show) {
            // round/count, round shown, time not shown, reset times
            guiController.showHud(true, round, false, true);
        } else {
            guiController.hideHud();
        }
    }
        
    public void quitGamePressed() {

        // Leaving the room is only tried in multiplayer mode, and only when a room is joined.
        if (GameState.MultiplayerMode) {
            // let the system know that the player left the level
            NetworkAnalyticsHelper.Instance.LeaveLevel();
            
            if (PhotonNetwork.room != null) {
                PhotonNetwork.LeaveRoom();
            }
        }
       
        SoundManager.SetPitch(1f);

        // Timing is stopped and saved before the level is unloaded and the next scene is loaded.
        LevelStatsManager.Instance.stopCountingTimeAndSave();
        Levels.Instance.unloadLevel();
        Application.LoadLevel(SceneManager.catCustomization);
    }

    public void resumeGamePressed() {
        showQuitGamePanel(false);
    }

    public void showQuitGamePanel(bool show) {
        // Animates the quit panel in or out; resumeGamePressed just hides it.
        MultiplayerQuitPanel.Animate(show, false);
    }

    public void quitWithError(string errorMsg) {
        
        if (GameState.MultiplayerMode) {
            // let the system know that the player left the level
            NetworkAnalyticsHelper.Instance.LeaveLevel();
            
            if (PhotonNetwork.room != null) {
                PhotonNetwork.LeaveRoom();
            }
        }
        
        SoundManager.SetPitch(1f);
        
        LevelStatsManager.Instance.stopCountingTimeAndSave();
        Levels.Instance.unloadLevel();
        // Stored in a static field before the scene load, so it survives into the game-select
        // scene.
        RoomConnectionController.ErrorMsg = errorMsg;
        Application.LoadLevel(SceneManager.multiplayerGameSelect);
    }
    
    public void quitWithErrorAndReconnect(string errorMsg, string roomName) {
        // The room name and the real time of leaving are kept in static fields for the reconnect
        // dialog, and then the normal error exit runs.
        ReconnectDialog.RoomName = roomName;
        ReconnectDialog.PauseTime = Time.realtimeSinceStartup;
        quitWithError(errorMsg);
    }
}
