/*
 * In multiplayer, resets the locally owned player to its recorded spawn point when it exits this
 * trigger.
 */
using UnityEngine;

public class NetworkSafetyCollider : MonoBehaviour {

	void OnTriggerExit(Collider other) {
		if (GameState.MultiplayerMode) {
			NetworkPlayer networkPlayer = other.GetComponent<NetworkPlayer>();
			if (networkPlayer != null && networkPlayer.photonView.ownerId == PhotonNetwork.player.ID) {
				networkPlayer.ResetPlayerToSpawnPoint(networkPlayer.SpawnPointID, false);
			}
		}
	}
}
