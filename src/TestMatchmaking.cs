/*
 * Setting check during play makes the next Update copy Matchmaking's available levels and a random
 * level into the fields, then clear check.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestMatchmaking : MonoBehaviour {
	public List<LevelParams> availableLeels;
	public LevelParams randomLevel;
	public bool check;
	// Use this for initialization
	void Start () {
	
	}

	void Update() {
		if (check) {
			check = false;
			availableLeels = Matchmaking.getAvailableLevels();
			randomLevel = Matchmaking.getRandomLevel();
		}
	}

}
