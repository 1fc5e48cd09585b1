/*
 * Shows a localized "Connected to" line once at start, with the cloud region in upper case, when
 * Photon is connected and ready.
 */
using UnityEngine;

public class ConnectionSimpleStatus : MonoBehaviour {

	private UILabel textLabel;

	// Use this for initialization
	void Start () {
		textLabel = GetComponentInChildren<UILabel>();
			
		if (PhotonNetwork.connectedAndReady) {
			textLabel.text = Localization.Get("Connected");
			textLabel.text += " " + Localization.Get("to") + ": " + PhotonNetwork.networkingPeer.CloudRegion.ToString().ToUpper();
		}
	}
}
