/*
 * Spawns the local player's networked character once, in Start. It picks a random spawn point and
 * instantiates the selected character prefab over Photon, passing the five selected item indices
 * as instantiation data. It then wires the instance into movement, collision, ping checking and
 * item setup, and finally enables the Controllers object. Awake must find the
 * NetworkSpawnController before Start uses it.
 */
using UnityEngine;

public class NetworkPlayerInitializer : Photon.PunBehaviour {

	public GameObject Controllers;

	NetworkSpawnController spawnController;
	GameObject playerInstance;

	public StuffInitializer stuffInitializer;

	void Awake() {
		spawnController = FindObjectOfType<NetworkSpawnController>();
	}
	
	void Start () {
		StaticHelpers.Log("<color='lime'>OnJoinedRandom</color>");

		if (playerInstance != null) {
			return;
		}

		string prefabName = MainCharacters.Instance.characters[PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character)].characterPrefab.name;
		PhotonNetwork.playerName = PlayerPrefs.GetString("PlayerNickname", "Player");
		NetworkSpawnPoint spawnPoint = spawnController.GetRandomSpawnPoint();
		// The array order is character, collar, glasses, hat, shoes; reordering it changes which
		// index each value arrives at in the instantiation data.
		playerInstance = PhotonNetwork.Instantiate(prefabName, spawnPoint.transform.position, spawnPoint.transform.rotation, 0, 
		                                           new object[] { PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character),
																  PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Collar),
																  PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Glasses),
																  PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Hat),
																  PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Shoes)});

		playerInstance.tag = "Player";
		playerInstance.layer = 15;

		CharacterData charData = MainCharacters.Instance.characters[PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character)];
		MainCharacterInitializer.setCharacterDataFromPrefab(playerInstance, charData);

		MovementController moveController = FindObjectOfType<MovementController>();
		if (moveController != null) {
			moveController.setPlayerObject(playerInstance);
		}
		playerInstance.GetComponent<CollisionHandler>().moveController = moveController;

		NetworkPlayer player = playerInstance.GetComponent<NetworkPlayer>();
		// Storing the spawn point ID lets the player be reset to this same point later, as
		// NetworkSafetyCollider does.
		player.SpawnPointID = spawnPoint.ID;

		GetComponent<PingChecker>().RegisterPlayer(player);

		// Hides the "Nickname" child on the local player's own character.
		playerInstance.transform.FindChild("Nickname").gameObject.SetActive(false);
		stuffInitializer.setPlayer(playerInstance.GetComponent<CharacterStats>());
		stuffInitializer.initializeStuff();
		playerInstance.name = "Player";

		Controllers.SetActive(true);

		NetworkAnalyticsHelper.Instance.LevelLoaded();
	}
}
