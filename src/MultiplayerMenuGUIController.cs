/*
 * Holds the lobby's NGUI widgets and forwards button presses to MultiplayerMenuController, which
 * calls back here to show or hide panels, the shop and the region-dependent controls. Before
 * forwarding, it checks that the nickname or room-name field is not empty and shows the matching
 * InvalidInputMessageController when it is. It tracks the level centered in LevelSelectorGrid, and
 * the create button is shown only while that level is unlocked. Toggle changes rewrite the game
 * mode and game type labels from localized strings.
 */
using UnityEngine;

public class MultiplayerMenuGUIController : MonoBehaviour
{
    public MultiplayerMenuController multiplayerController;

    public UISprite connectionIcon;
    public UILabel connectionStatusLabel;

    public UILabel nameInput;

    public UIInput NicknameInput, JoinRoomNameLabel, CreateRoomNameLabel;
    public UICenterOnChild LevelSelectorGrid;
    /// <summary>
    /// Both selection fields are set only through OnLevelSelected and RefreshCreateBtn, so
    /// selectedLevelParams stays null until the grid first centers a level or a level is bought.
    /// </summary>
    private GameObject selectedLevelGO;
    private LevelParams selectedLevelParams;

    public GameObject CreateGameButton;
    public InvalidInputMessageController InvalidNickname, InvalidJoinRoomName, InvalidCreateRoomName;
    
    public PanelAnimationInfo[] mainPanelAnimations;
    public PanelAnimationInfo customGameCreatePopupAnimationPanel, customGameJoinPopupAnimationPanel;

    public InAppGUIController shop;

    // Gui elements that should be disabled by the server
    public UILabel gameModeLabel, gameTypeLabel;
    public UIToggle FreerunToggle, PrivateToggle;
    public GameObject gameType, gameMode, createCustomGameButton, joinCustomGameButton;

    public GameObject publicGameFreerunInfo;

    void Start()
    {
        // The selection is known only after the grid reports a centered child through this event.
        LevelSelectorGrid.onCenter += OnLevelSelected;
        NGUITools.SetActive(publicGameFreerunInfo, false);
    }

    void OnLevelSelected(GameObject centeredObject)
    {
        // Re-centering the same child is ignored, so the component lookup and the button refresh
        // run only when the selection really changes.
        if (centeredObject!=selectedLevelGO){
            selectedLevelGO = centeredObject;
            RefreshCreateBtn(selectedLevelGO);
        }
    }

    void RefreshCreateBtn(GameObject selectedLevelGO)
    {
        // buyCurrentLevel also calls this with the bought level's object, which makes that level
        // the selected one even if the grid centers another.
        selectedLevelParams = selectedLevelGO.GetComponent<MultiplayerLevelData>().level;
        // Hiding the button for a locked level keeps players from creating a custom game on a
        // level they do not own.
        CreateGameButton.SetActive(Levels.Instance.getLevelPrefs(selectedLevelParams).unlocked);
    }

    public void showCustomCreateGamePopup(bool show)
    {
        customGameCreatePopupAnimationPanel.Animate(show);
    }

    public void showCustomJoinGamePopup(bool show)
    {
        customGameJoinPopupAnimationPanel.Animate(show);
    }

    public void showMainPanel(bool show)
    {
        // Every entry in mainPanelAnimations is animated the same way, so the main panel is made
        // of several panels that move together.
        for ( int i=0; i<mainPanelAnimations.Length; i++ )
        {
            mainPanelAnimations[i].Animate(show);
        }
    }

    public void showShop(bool show)
    {
        shop.showPopup(show);
    }

    public void closeShop()
    {
        multiplayerController.closeShop();
    }

    public void openShop()
    {
        multiplayerController.showShop();
    }

    public void setConnectionData(string status, Color iconColor)
    {
        connectionStatusLabel.text = status;
        connectionIcon.color = iconColor;
    }

    public void setGameTypeText(string text)
    {
        gameTypeLabel.text = text;
    }

    public void setGameModeText(string text)
    {
        gameModeLabel.text = text;
    }

    public void enableGameMode(bool enabled)
    {
        NGUITools.SetActive(gameMode, enabled);
    }

    public void enableGameType(bool enabled)
    {
        NGUITools.SetActive(gameType, enabled);
    }

    public void enableCustomGame(bool enabled)
    {
        NGUITools.SetActive(createCustomGameButton, enabled);
        NGUITools.SetActive(joinCustomGameButton, enabled);
    }

    public void joinCustomGamePressed()
    {
        // The nickname is checked before the join popup opens, and the room name is checked later
        // in joinGamePressed.
        if (!validateUserName()) {
            InvalidNickname.Show();
            return;
        }

        multiplayerController.joinCustomGamePressed();
    }

    public void createCustomGamePressed()
    {
        if (!validateUserName()) {
            InvalidNickname.Show();
            return;
        }

        multiplayerController.createCustomGamePressed();
    }

    public string getInputName()
    {
        return nameInput.text;
    }

    public void closeCustomGameCreatePopup()
    {
        multiplayerController.closeCustomGameCreatePopup();
    }

    public void closeCustomGameJoinPopup()
    {
        multiplayerController.closeCustomGameJoinPopup();
    }

    public void quickPlayPressed()
    {
        if (!validateUserName()) {
            InvalidNickname.Show();
            return;
        }

        multiplayerController.quickPlayPressed();
    }

    public void createGamePressed()
    {
        // The click is reported before validation, so an empty room name produces both this report
        // and the invalid-name report. The time-challenge flag is the inverse of the freerun
        // toggle, so freerun on gives false.
        MultiplayerPrefsAndReporting.createCustomGameClicked( PhotonNetwork.connectedAndReady, NetworkUtils.CurrentRegion, PhotonNetwork.GetPing(),
                                                              NetworkUtils.Nickname, !FreerunToggle.value, PrivateToggle.value, selectedLevelParams, CreateRoomNameLabel.value );
        if (!validateCreateRoomName()) {
            MultiplayerPrefsAndReporting.createCustomGame_invalidRoomName( PhotonNetwork.connectedAndReady, NetworkUtils.CurrentRegion, PhotonNetwork.GetPing(),
                                                                           NetworkUtils.Nickname, !FreerunToggle.value, PrivateToggle.value, selectedLevelParams, CreateRoomNameLabel.value );
            InvalidCreateRoomName.Show();
            return;
        }
        // The unlock state is checked again here. For a locked level the press does nothing and
        // shows no message.
        if(Levels.Instance.getLevelPrefs(selectedLevelParams).unlocked) {
            multiplayerController.createGamePressed(selectedLevelParams, !FreerunToggle.value, PrivateToggle.value, CreateRoomNameLabel.value);
        }
    }

    public void joinGamePressed()
    {
        MultiplayerPrefsAndReporting.joinCustomGameClicked( PhotonNetwork.connectedAndReady, NetworkUtils.CurrentRegion, PhotonNetwork.GetPing(),
                                                            NetworkUtils.Nickname, JoinRoomNameLabel.value );
        if (!validateJoinRoomName()) {
            MultiplayerPrefsAndReporting.joinCustomGame_invalidRoomName( PhotonNetwork.connectedAndReady, NetworkUtils.CurrentRegion, PhotonNetwork.GetPing(),
                                                                         NetworkUtils.Nickname, JoinRoomNameLabel.value );
            InvalidJoinRoomName.Show();
            return;
        }
        // Only emptiness is checked, and the room name is passed on exactly as typed.
        multiplayerController.joinGamePressed(JoinRoomNameLabel.value);
    }

    bool validateUserName()
    {
        // Only an exact empty string fails, so a name made only of spaces passes. The two
        // room-name checks below follow the same rule.
        if (NicknameInput.value != string.Empty)
            return true;
        else
            return false;
    }

    bool validateJoinRoomName()
    {
        if (JoinRoomNameLabel.value != string.Empty)
            return true;
        else
            return false;
    }

    bool validateCreateRoomName()
    {
        if (CreateRoomNameLabel.value != string.Empty)
            return true;
        else
            return false;
    }
    
    public void backPressed()
    {
        multiplayerController.backPressed();
    }

    public void buyCurrentLevel(MultiplayerLevelData levelData)
    {
        multiplayerController.buyCurrentLevel(levelData);
        // Refreshing after the purchase shows the create button once the level is unlocked.
        RefreshCreateBtn(levelData.gameObject);
    }

    public void gameModeValueChanged()
    {
        if(FreerunToggle.value) {
            // The label text comes from Localization keys, so what is shown depends on the current
            // language table.
            setGameModeText(Localization.Get("freerun"));
        } else {
            setGameModeText(Localization.Get("time challenge"));
        }
    }

    public void gameTypeValueChanged()
    {
        if(PrivateToggle.value) {
            setGameTypeText(Localization.Get("private"));
        } else {
            setGameTypeText(Localization.Get("public"));
        }
    }

    /// <summary>
    /// Show or hide the freerun info label, displayed only when freerun is selected
    /// </summary>
    public void showFreerunInfoLabel()
    {
        if(FreerunToggle.value) {
            NGUITools.SetActive(publicGameFreerunInfo, true);
        }
        else {
            NGUITools.SetActive(publicGameFreerunInfo, false);
        }
    }
}
