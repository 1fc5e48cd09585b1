/*
 * Connects the player to a Photon room and shows the dialogs for connection problems. On start it
 * consumes the static ErrorMsg once. If a pause was recorded it waits a second and shows the
 * reconnect dialog, but only when that pause was less than 30 seconds ago, and otherwise it shows
 * the connection dialog. TryToConnect waits for Photon if needed and then creates, joins or
 * quick-plays according to MultiplayerGameConfig. Photon calls the On... methods by name: they
 * hide the loading bar, show failure messages, or stop the message queue and load the level stored
 * in the joined room.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Script controlling connection and photon rooms status, responsible for ConnectionDialog and ReconnectDialog
/// also it is used to restart game after reconnect (handles order of displaying dialogs)
/// </summary>
public class RoomConnectionController : MonoBehaviour
{
    public ConnectionDialog ConnectionDialog;
    public ReconnectDialog ReconnectDialog;
    public float RetryDelay = 2f;

    /// <summary>
    /// Consumed and cleared once by tryShowDialog, so a message is shown at most once per scene
    /// start.
    /// </summary>
    public static string ErrorMsg = null;

    void Awake()
    {
        // WaitForSeconds uses scaled time, so without this reset, a time scale of 0 left by a
        // paused scene would stall tryShowDialog.
        Time.timeScale = 1f;
    }

    void Start()
    {
        StartCoroutine(tryShowDialog());
    }

    IEnumerator tryShowDialog()
    {
        string message = ErrorMsg;
        if (message != null && message != string.Empty)
        {
            ErrorMsg = null;
            // A PauseTime above 1 counts as a recorded pause. After a one-second wait, the dialog
            // appears only if the pause was under 30 real seconds ago. For example, PauseTime 100
            // at time 120 shows it, while at time 140 the message is dropped.
            if (ReconnectDialog.PauseTime > 1)
            {
                yield return new WaitForSeconds(1);
                float timeSincePause = Time.realtimeSinceStartup - ReconnectDialog.PauseTime;
                if (timeSincePause < 30f)
                {
                    ReconnectDialog.Show(message);
                }
            }
            else
                ConnectionDialog.Show(message);
        }
        // Runs on every path, including when there is no message, so a stale pause time never
        // carries into the next scene start.
        ReconnectDialog.Reset();
        yield return null;
    }

    public void TryToConnect(LevelParams level = null)
    {
        StartCoroutine(tryToConnect(level));
    }

    IEnumerator tryToConnect(LevelParams level = null)
    {
        InfoFeedback.Instance.showLoadingBar(8f);

        // The loop does not end early when Photon becomes ready. It waits the full RetryDelay, 2
        // seconds by default, and readiness is then checked only once below.
        if (!PhotonNetwork.connectedAndReady)
        {
            float start = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup - start < RetryDelay)
            {
                yield return null;
            }
        }

        // Being connected is not enough: the peer must be on the master server, otherwise the
        // error branch runs.
        if (PhotonNetwork.connectedAndReady && PhotonNetwork.networkingPeer.server == ServerConnection.MasterServer)
        {
            // A non-empty RoomName selects a custom game, with Create choosing between creating
            // and joining. A null or empty name falls through to quick play.
            if (MultiplayerGameConfig.RoomName != string.Empty && MultiplayerGameConfig.RoomName != null)
                if (MultiplayerGameConfig.Create)
                {
                    NetworkAnalyticsHelper.Instance.TryCreate();
                    FindObjectOfType<RoomConnector>().CreateCustom(level, MultiplayerGameConfig.TimeChallenge, MultiplayerGameConfig.Private, MultiplayerGameConfig.RoomName, PlayerTierManager.getTierForPlayer());
                }
                else
                {
                    NetworkAnalyticsHelper.Instance.TryJoin();
                    FindObjectOfType<RoomConnector>().JoinCustom(MultiplayerGameConfig.RoomName);
                }
            else
            {
                // The random backup level is chosen first so the analytics helper and
                // ConnectToRandom receive the same one.
                LevelParams backupLevel = Matchmaking.getRandomLevel();
                NetworkAnalyticsHelper.Instance.TryRandom(backupLevel);
                MultiplayerPrefsAndReporting.quickPlayClicked_tryToJoinRoom(PhotonNetwork.connectedAndReady, NetworkUtils.CurrentRegion, PhotonNetwork.GetPing(), NetworkUtils.Nickname);
                FindObjectOfType<RoomConnector>().ConnectToRandom(Matchmaking.getAvailableLevels(), backupLevel, PlayerTierManager.getTierForPlayer());
            }
        }
        else
        {
            MultiplayerPrefsAndReporting.quickPlayClicked_error(PhotonNetwork.connectedAndReady, NetworkUtils.CurrentRegion, PhotonNetwork.GetPing(), NetworkUtils.Nickname, NetworkUtils.NO_PHOTON_CONNECTION_ERROR);
            ConnectionDialog.Show(Localization.Get("disconnected from server"));
        }

        yield return null;
    }

    void OnJoinedRoom()
    {
        AdDisplayer adDisplayer = FindObjectOfType<AdDisplayer>();
        if (adDisplayer != null)
        {
            adDisplayer.cancelAdDisplay();
        }
        InfoFeedback.Instance.hideLoading();
        // Pause Photon messages until gameplay is loaded and all components awake
        PhotonNetwork.isMessageQueueRunning = false;
        // The level to load is read from the room's "C0" custom property as a string.
        LevelParams level = Levels.Instance.getLevelByString(PhotonNetwork.room.customProperties["C0"] as string);
        NetworkAnalyticsHelper.Instance.TryLoadLevel(level);
        Levels.Instance.loadLevel(level, true, false);
    }

    void OnDisconnectedFromPhoton()
    {
        InfoFeedback.Instance.hideLoading();
    }

    void OnPhotonCreateRoomFailed(object[] codeAndMsg)
    {
        InfoFeedback.Instance.hideLoading();
        // Every create failure shows this message, whatever code Photon returned.
        ConnectionDialog.Show(Localization.Get("Room with this name already exists"));
    }

    void OnPhotonJoinRoomFailed(object[] codeAndMsg)
    {
        InfoFeedback.Instance.hideLoading();
        // The first element holds the Photon error code, which is parsed from its string form.
        // Codes other than the two handled here only hide the loading bar and show no dialog.
        int errorCode = int.Parse(codeAndMsg[0].ToString());
        if (errorCode == 32765) // Max number of players reached
        {
            ConnectionDialog.Show(Localization.Get("Room is full"));
        }
        else if (errorCode == 32758) // Room does not exist
        {
            ConnectionDialog.Show(Localization.Get("Room does not exist"));
        }
    }
}
