/*
 * In multiplayer mode, shows the Photon connection state every frame. It uses a green icon with
 * the upper-cased cloud region while connected, and a red icon with "Disconnected" otherwise.
 */
using UnityEngine;

public class ConnectionStatus : MonoBehaviour {

	private UISprite iconSprite;
	private UILabel textLabel;

	// Use this for initialization
	void Awake () {
		iconSprite = GetComponentInChildren<UISprite>();
		textLabel = GetComponentInChildren<UILabel>();

		// Outside multiplayer the widget is blanked and its object deactivated, so Update no
		// longer runs.
		if (!GameState.MultiplayerMode) {
			iconSprite.enabled = false;
			textLabel.text = string.Empty;
			NGUITools.SetActive(gameObject,false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (GameState.MultiplayerMode) {
			if (PhotonNetwork.connectedAndReady) {
				iconSprite.color = Color.green;
				textLabel.text = "[u]" + Localization.Get("Connected") + "[/u]";
				textLabel.text += "[u] " + Localization.Get("to") + ": " + PhotonNetwork.networkingPeer.CloudRegion.ToString().ToUpper() + "[/u]";
			} else {
				iconSprite.color = Color.red;
				textLabel.text = "[u]" + Localization.Get("Disconnected") + "[/u]";
			}
		}
	}
}
