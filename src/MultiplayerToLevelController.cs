/*
 * Turns the quick-play, create and join buttons into settings on the static MultiplayerGameConfig,
 * then loads the first level through Levels. Every action first checks that Photon is connected
 * and ready, and shows the connection dialog if it is not. Create and join also need a non-empty
 * room name from SubmitRoomName and show a warning when it is missing.
 */
using UnityEngine;
using System.Linq;

public class MultiplayerToLevelController : MonoBehaviour {

	public ConnectionDialog connectionDialog;
	public GameObject RoomNameWarning;
	public GameObject darkBackground;
	public GameObject loadingText;
	public UIToggle TimeChallengeCheckbox;
	public UIToggle PrivateCheckbox;

	string roomName;

    public void QuickPlay()
	{
		if (!PhotonNetwork.connectedAndReady) {
			connectionDialog.Show(Localization.Get("disconnected from server"), false);
			return;
		}

		StaticHelpers.Log("Loading quick game...");

		MultiplayerGameConfig.Private = false;
		MultiplayerGameConfig.TimeChallenge = false;
		MultiplayerGameConfig.RoomName = null;
		LoadGameplayScene();
	}

	public void CreateGame()
	{
		if (roomName == null || roomName.Length == 0) {
			RoomNameWarning.SetActive(true);
			return;
		}

		if (!PhotonNetwork.connectedAndReady) {
			connectionDialog.Show(Localization.Get("disconnected from server"), false);
			return;
		}

		StaticHelpers.Log("Creating custom game...");

		MultiplayerGameConfig.Private = PrivateCheckbox.value;
		MultiplayerGameConfig.TimeChallenge = TimeChallengeCheckbox.value;
		MultiplayerGameConfig.RoomName = roomName;
		MultiplayerGameConfig.Create = true;
		Debug.LogWarning(roomName);
		LoadGameplayScene();
	}

	public void JoinGame() 
	{
		if (roomName == null || roomName.Length == 0) {
			RoomNameWarning.SetActive(true);
			return;
		}

		if (!PhotonNetwork.connectedAndReady) {
			connectionDialog.Show(Localization.Get("disconnected from server"), false);
			return;
		}

		StaticHelpers.Log("Joining custom game...");

		// Join sets only the room name and Create. Because the config is static, Private and
		// TimeChallenge keep whatever values an earlier action left.
		MultiplayerGameConfig.RoomName = roomName;
		MultiplayerGameConfig.Create = false;
		LoadGameplayScene();
	}

	void LoadGameplayScene() {
		Levels.Instance.loadLevel(Levels.Instance.firstLevelParams, true, false);
	}

	/// <summary>
	/// The name is saved to PlayerPrefs even when empty. An empty value leaves the warning's state
	/// unchanged.
	/// </summary>
	public void SubmitRoomName(UIInput input) {
		PlayerPrefs.SetString("RoomName", input.value);
		roomName = input.value;
		if (roomName.Length > 0) {
			RoomNameWarning.SetActive(false);
		}
	}

}
