/*
 * Switches between the multiplayer and custom-game panels while keeping isCustomGameActive in
 * step. It also stores the entered nickname in PlayerPrefs and as the Photon player name.
 */
using UnityEngine;

public class MultiplayerPanelController : MonoBehaviour {

	public GameObject MultiplayerPanel;
	public GameObject CustomGamePanel;

	public GameObject ConnectionDialog;
	
	public bool isCustomGameActive;
	
	public void SwitchToCustomGamePanel() {
		MultiplayerPanel.SetActive(false);
		CustomGamePanel.SetActive(true);
		isCustomGameActive = true;
	}

	public void SwitchToMultiplayerPanel() {
		MultiplayerPanel.SetActive(true);
		CustomGamePanel.SetActive(false);
		isCustomGameActive = false;
	}

	/// <summary>
	/// Back closes the topmost layer first: an open connection dialog, then the custom-game panel,
	/// and only otherwise loads the "Menu" scene.
	/// </summary>
	public void BackButtonClick() {
		if (ConnectionDialog.activeSelf) {
			ConnectionDialog.GetComponent<ConnectionDialog>().Hide();
		}
		else if (CustomGamePanel.activeSelf) {
			SwitchToMultiplayerPanel();
		}
		else {
			Application.LoadLevel("Menu");
		}
	}

	public void SubmitNickname(UIInput input) {
		PlayerPrefs.SetString("PlayerNickname", input.value);
		PhotonNetwork.playerName = input.value;
	}
}
