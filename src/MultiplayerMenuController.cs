/*
 * Runs the multiplayer lobby. On start it connects to the network, runs HackerDetector and shows
 * the main panel. It then turns the free-play, private-game and custom-game controls on or off for
 * the region through the paired MultiplayerMenuGUIController. Menu actions set the static
 * MultiplayerGameConfig fields and then hand off to the scene's RoomConnectionController, passing
 * a level only when a game is created. Buying a level spends gems, or opens the shop when the
 * balance is too low.
 */
using UnityEngine;

public class MultiplayerMenuController : MonoBehaviour
{
    public MultiplayerMenuGUIController guiController;

    string playerName;
	public bool isHacker = false;
    bool gameModeTimeChallenge = true; // selected by default
    bool gameTypePublic = true; // selected by default

    void Start()
    {
        NetworkConnector.Instance.Connect();
        isHacker = HackerDetector.detetecIfIsHacker();

        showMainPanel();
        
        refreshCustomGameButtons();

        MultiplayerPrefsAndReporting.multiplayerSelectSceneOpened(PhotonNetwork.connectedAndReady, PhotonNetwork.PhotonServerSettings.PreferredRegion.ToString(), PhotonNetwork.GetPing());
    }

    void showMainPanel()
    {
        guiController.showMainPanel(true);
    }

    private void RegionSwitched(CloudRegionCode code)
    {
        refreshCustomGameButtons(code.ToString());
    }

    private void refreshCustomGameButtons(string overrideRegion = null)
    {
        // A non-null override, such as the region passed by RegionSwitched, is used instead of
        // NetworkUtils.CurrentRegion, and all three config flags are read for that one region.
        string currentRegion = overrideRegion != null ? overrideRegion : NetworkUtils.CurrentRegion;
        guiController.enableGameMode(MultiplayerConfigData.GetFreePlayEnabled(currentRegion));
        guiController.enableGameType(MultiplayerConfigData.GetPrivateGamesEnabled(currentRegion));
        guiController.enableCustomGame(MultiplayerConfigData.GetCustomGamesEnabled(currentRegion));
    }

    public void quickPlayPressed()
    {
        MultiplayerPrefsAndReporting.quickPlayClicked(PhotonNetwork.connectedAndReady, NetworkUtils.CurrentRegion, PhotonNetwork.GetPing(), NetworkUtils.Nickname);

        // Quick play joins rather than creates, is public, turns time challenge off and uses no
        // room name. All four fields are reset because they are static and can still hold the
        // values of an earlier custom game.
        MultiplayerGameConfig.Create = false;
        MultiplayerGameConfig.Private = false;
        MultiplayerGameConfig.TimeChallenge = false;
        MultiplayerGameConfig.RoomName = null;

        TryPlay();
    }

    public void joinCustomGamePressed()
    {
        MultiplayerPrefsAndReporting.menuJoinCustomGameClicked( PhotonNetwork.connectedAndReady,NetworkUtils.CurrentRegion,PhotonNetwork.GetPing(),NetworkUtils.Nickname);
        guiController.showCustomJoinGamePopup(true);
        guiController.showMainPanel(false);
    }

    public void createCustomGamePressed()
    {
        MultiplayerPrefsAndReporting.menuCreateCustomGameClicked( PhotonNetwork.connectedAndReady,NetworkUtils.CurrentRegion,PhotonNetwork.GetPing(),NetworkUtils.Nickname);
        guiController.showCustomCreateGamePopup(true);
        guiController.showMainPanel(false);
    }

    public void closeCustomGameCreatePopup()
    {
        guiController.showCustomCreateGamePopup(false);
        guiController.showMainPanel(true);
    }

    public void closeCustomGameJoinPopup()
    {
        guiController.showCustomJoinGamePopup(false);
        guiController.showMainPanel(true);
    }

    public void createGamePressed(LevelParams level, bool timeChallenge, bool isPrivate, string roomName)
    {
        // The player's choice counts only where the region allows it. For example, timeChallenge
        // false in a region without free play still yields TimeChallenge true. Private is likewise
        // forced off when private games are disabled.
        if(MultiplayerConfigData.GetFreePlayEnabled(NetworkUtils.CurrentRegion)) {
            MultiplayerGameConfig.TimeChallenge = timeChallenge;
        }
        else {
            MultiplayerGameConfig.TimeChallenge = true;
        }

        if(MultiplayerConfigData.GetPrivateGamesEnabled(NetworkUtils.CurrentRegion)) {
            MultiplayerGameConfig.Private = isPrivate;
        }
        else {
            MultiplayerGameConfig.Private = false;
        }

        MultiplayerGameConfig.RoomName = roomName;
        MultiplayerGameConfig.Create = true;

        TryPlay(level);
    }

    public void joinGamePressed(string roomName)
    {
        // Only RoomName and Create are set here, so Private and TimeChallenge keep whatever values
        // they last had.
        MultiplayerGameConfig.RoomName = roomName;
        MultiplayerGameConfig.Create = false;
        TryPlay();
    }

    private void TryPlay(LevelParams level = null)
    {
        // The connection controller is looked up on every call, and level stays null for quick
        // play and joins.
        UnityEngine.GameObject.FindObjectOfType<RoomConnectionController>().TryToConnect(level);
    }

    public void backPressed()
    {
        Application.LoadLevel(SceneManager.catCustomization);
    }

    public void showShop()
    {
        // The two callbacks are given as method-name strings on this gameObject, so they have to
        // match actualShopShow and closeShop exactly.
        InAppController.checkInternetConnectionWithInit(this.gameObject, "actualShopShow", string.Empty, 2f, "closeShop");

    }
    public void actualShopShow()
    {
        guiController.showShop(true);
    }

    public void closeShop()
    {
        guiController.showShop(false);
    }

    public void buyCurrentLevel(MultiplayerLevelData levelData)
    {
        // With 50 gems and a cost of 30, the check passes, 30 gems are removed and the level is
        // unlocked. With 20 gems the shop opens instead. A balance equal to the cost is enough.
        int cost = Levels.Instance.getLevelData(levelData.level).gems;

        int gemsAvailable = PrefsKeysMain.getGems(0);

        if ( gemsAvailable >= cost) {
            // consume gems and unlock level
            PrefsKeysMain.addGems(-cost);
            LevelUnlockController.unlockLevel(cost, levelData.level);
            levelData.updateData();
        }
        else {
            // say to the user that he hasn't gems and send him to the shop
            showShop();
        }
    }

    void OnConnectedToPhoton()
    {
        // Re-reads the region flags once connected, since those read in Start may predate the
        // finished connection.
        refreshCustomGameButtons();
    }
}
