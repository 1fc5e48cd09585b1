/*
 * Shows the players ranked by score, rebuilt once a second from NetworkPlayerList. Entry objects
 * are pooled: addEntry creates more as needed, refreshes reuse them, and surplus ones are hidden
 * rather than destroyed. The panel is visible only in the Round and None states.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Leaderboard : MonoBehaviour {

	const float ENTRY_X_POSITION = -80;

	public GameObject LeaderboardEntryPrefab;
	public Transform EntryContainer;
	public GameObject LeaderboardPanel;

	List<GameObject> entries = new List<GameObject>();

	NetworkPlayerList playerList;
	
	void Awake() {
		playerList = FindObjectOfType<NetworkPlayerList>();
	}

	void Start() {
		// The method is found by its name string, so renaming refresh silently stops the updates.
		InvokeRepeating("refresh", 1, 1);
	}

	void refresh() {
		List<NetworkPlayer> players = playerList.GetNetworkPlayers().OrderByDescending(x => x.Score).ToList();

		for (int i = 0; i < players.Count; i++) {
			if (entries.Count <= i) {
				addEntry();
			}

			LeaderboardEntry entry = entries[i].GetComponent<LeaderboardEntry>();
			// Offline with a single player, only the points are shown, with no rank or name.
			if (PhotonNetwork.offlineMode && players.Count == 1) {
				entry.setNameAndPoints("Points: " + players[i].Score, string.Empty);
			}
			else {
				entry.setNameAndPoints((i + 1).ToString() + ". " + players[i].Nickname, ": " + players[i].Score);
			}
            entries[i].SetActive(true);

			if (players[i] == NetworkPlayer.MyInstance) {
				entry.setColor(Color.yellow);
			}
			else {
				entry.setColor(Color.white);
			}
		}
		// Hides pooled entries beyond the current player count, e.g. 5 entries and 3 players hides
		// entries 3 and 4.
		for (int i = players.Count; i < entries.Count; i++) {
            entries[i].SetActive(false);
		}
	}

	void addEntry() {
		GameObject entry = (GameObject)Object.Instantiate(LeaderboardEntryPrefab);

		Transform entryTransform = entry.transform;
		entryTransform.parent = EntryContainer;
		// entries.Count is read before Add, so each entry sits one label height below the last:
		// the third entry (count 2) goes to y = -2 × height.
		entryTransform.localPosition = new Vector3(ENTRY_X_POSITION, -entries.Count * entry.GetComponent<LeaderboardEntry>().name.height);
		entryTransform.localRotation = Quaternion.identity;
		entryTransform.localScale = Vector3.one;

		entries.Add(entry);
	}

	void OnGameStateChanged(NetworkGameStateTransition transition) {
		if (transition.CurrentState == NetworkGameState.Round || transition.CurrentState == NetworkGameState.None) {
			LeaderboardPanel.SetActive(true);
		}
		else {
			LeaderboardPanel.SetActive(false);
		}
	}
}
