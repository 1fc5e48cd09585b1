/*
 * Shows the end-of-round results panel. On entering Summary, the owner of this PhotonView decides
 * whether gems are awarded and sends that choice by RPC to all clients. Each client then builds
 * the ranked entries from its own player list and credits rewards only to its own player.
 * maxPlayers holds the largest player count seen since the round began and feeds the reward
 * calculation. Leaving Summary hides the panel and destroys the entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class RoundSummary : Photon.PunBehaviour {
	
	const float SUMMARY_ENTRY_SIZE = 70;
	const float SUMMARY_FIRST_PLAYER_POSITION = 160;

	public PanelAnimationInfo SummaryPanel;
	public Transform SpawnSummaryEntryParent;



	public GameObject SummaryEntryPrefab;
	
	NetworkPlayerList playerList;
	PhotonView photonView;

	/// <summary>
	/// Reset to the current count at Round start and raised by OnPlayerRegistered, so a round that
	/// starts with 3 players and briefly reaches 5 keeps 5.
	/// </summary>
	int maxPlayers;
	
	void Awake() {
		photonView = GetComponent<PhotonView>();
		playerList = FindObjectOfType<NetworkPlayerList>();
	}

	void Start() {
		ClearSummaryContent();
	}

	void OnGameStateChanged(NetworkGameStateTransition transition) {
		if (transition.CurrentState == NetworkGameState.Summary) {
			SummaryPanel.Animate(true);
			SoundManager.PlaySFX("mission_completed");
			// Only the view owner makes the gem decision, so all clients receive one shared result
			// instead of deciding separately.
			if (photonView.isMine) {
				AddSummaryContent();
			}
		}
		else {
			SummaryPanel.Animate(false); 
			ClearSummaryContent();
		}

		if (transition.CurrentState == NetworkGameState.Round) {
			maxPlayers = playerList.NumPlayers;
		}
	}

	void OnPlayerRegistered(NetworkPlayer player) {
		if (player != null) {
			maxPlayers = Mathf.Max(maxPlayers, playerList.NumPlayers);
		}
	}

	void AddSummaryContent() {
		bool rewardGems = MultiplayerGameRewards.checkIfAwardGems();
		photonView.RPC("addSummaryContent", PhotonTargets.All, rewardGems);
	}

	[PunRPC]
	void addSummaryContent(bool rewardGems) {
		// Clearing first keeps a repeated RPC from stacking duplicate rows.
		ClearSummaryContent();
		List<NetworkPlayer> players = playerList.GetNetworkPlayers().OrderByDescending(x => x.Score).ToList();

		// Rows start at y = 160 and step down 63 each, so third place sits at 160 - 126 = 34.
		float position = SUMMARY_FIRST_PLAYER_POSITION;
		for (int i = 0; i < players.Count; i++) {
			NetworkPlayer player = players[i];

			GameObject summaryEntry = (GameObject)Object.Instantiate(SummaryEntryPrefab);
			SummaryEntryController entryController = summaryEntry.GetComponent<SummaryEntryController>();
			
			summaryEntry.transform.parent = SpawnSummaryEntryParent;
			summaryEntry.transform.localPosition = new Vector3(0, position, 0);
			summaryEntry.transform.localRotation = Quaternion.identity;

			RewardData reward = MultiplayerGameRewards.getRewardForPlace(i + 1, 
				maxPlayers, Levels.Instance.getActiveLevelData().multiplayerParams.pointsRequiredToGetReward, player.Score, rewardGems);

			// Only money rewards show an amount, and gems take precedence over gold when both are
			// positive.
			if (reward.type == RewardData.RewardType.Money) {
				if (reward.gems > 0) {
					entryController.setReward(reward.gems, false);
				}
				else if (reward.gold > 0) {
					entryController.setReward(reward.gold, true);
				}
				// Resources, round stats, achievements and the time-challenge end are applied only
				// for the row this client owns, so each client credits itself once.
				if (player.photonView.isMine) {
					GameplayResources.Instance.addReward(reward, PrefsKeysMain.ResourcesSource.Multiplayer, false, false);
					MultiplayerPrefsAndReporting.roundCompleted(players.Count,Levels.Instance.getActiveLevel(),i == 0 ? true : false);
					AchievementsController.Instance.UpdateAfterMultiplayerRound(MainCharacters.Instance.characters[PrefsKeys.getSelectedStuff(PrefsKeys.StuffType.Character, 0)],
					                                                            i == 0 ? true : false);
					// Send data if challenge is finished
					CloudPrefsManager.Instance.timeChallengeEnd();
				}
			}

			if (player.photonView.isMine) {
				entryController.markAsActualPlayer();
			}
			entryController.setPlayerData((i + 1).ToString() + ". " +  player.Nickname, player.Score.ToString());
			// Since player is players[i], this is the first-ranked row. OrderByDescending is
			// stable, so on tied scores the crown goes to whoever comes first in the player list.
			// It is shown both on the row and on that player's character.
			if (players.IndexOf(player) == 0) {
				entryController.showCrown(true);
				players[i].showCrown(true);
			}
			else {
				entryController.showCrown(false);
				players[i].showCrown(false);
			}

			summaryEntry.transform.localScale = Vector3.one;
			position -= 63;
		}
	}

	/// <summary>
	/// DestroyImmediate removes the rows at once, so a rebuild in the same call does not run
	/// alongside the old ones.
	/// </summary>
	void ClearSummaryContent() {
		SummaryEntryController[] summaryEntries = SpawnSummaryEntryParent.GetComponentsInChildren<SummaryEntryController>();
		for (int i = 0; i < summaryEntries.Length; i++) {
			Object.DestroyImmediate(summaryEntries[i].gameObject);
		}
	}

}
