using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Character initializer.
/// Initializes character and goes throug the spawn points.
/// </summary>
public class MainCharacterInitializer : MonoBehaviour {
	
	/// <summary>
	/// List of spawn points
	/// </summary>
	public List<CharacterSpawnPoint> doorSpawnPoints;
	
	/// <summary>
	/// The time challenge spawn point
	/// One overridable spawnpoint for time challenge mode
	/// </summary>
	public Transform timeChallengeSpawnPoint;
	
	/// <summary>
	/// The default spawn point
	/// One spawn point if there are non defined in the door spawn points
	/// </summary>
	public Transform defaultSpawnPoint;

	// Use this for initialization
	void Start () {
		// This only logs; spawning goes on, and getSpawnPoint can still hand back these unassigned
		// transforms.
		if(defaultSpawnPoint == null || timeChallengeSpawnPoint == null)
			Debug.LogError("CharacterInitializer basic spawnpoints are unassigned");
	}
    
    /// <summary>
    /// Gets the spawn point.
	/// Gets spawnpont depending on the game mode.
	/// 
    /// </summary>
    /// <returns>The spawn point.</returns>
	public Transform getSpawnPoint(){
		
		// Time challenge mode overrides every door spawn point, even when the player came through
		// a matching door.
		if(GameState.Instance.timeChallenge)
			return timeChallengeSpawnPoint;

		LevelParams level = PrefsKeys.getDoorFrom();
		// With no door saved (type None) the default point is used; door spawn points are only
		// checked when the player came through a door.
		if(level.type == PrefsKeys.LevelType.None)
			return defaultSpawnPoint;
		if(doorSpawnPoints == null || doorSpawnPoints.Count < 1)
			return defaultSpawnPoint;
		
		// First match wins: a spawn point must agree on type, number and part number, and any
		// later duplicate is never reached.
		foreach(CharacterSpawnPoint spawn in doorSpawnPoints){
			if(spawn.cameFromLevel.type != level.type)
				continue;
			if(spawn.cameFromLevel.number != level.number)
				continue;
			if(spawn.cameFromLevel.partNumber != level.partNumber)
				continue;
			
			return spawn.transform;
		}
		
		return defaultSpawnPoint;
	}
	
	/// <summary>
	/// Initialize the character.
	/// </summary>
	/// <param name="playerCharacter">Character data scriptableobject</param>
	/// <returns>Instantiated character</returns>
	public GameObject InitializeCharacter(CharacterData playerCharacter){
		
		GameObject player = null;

		//pobranie odpowiedniego punktu spawn'u gracza
		Transform spawnPoint = getSpawnPoint();
		
		//zainicjowanie gracza w wybranym miejscu
		player = Instantiate(playerCharacter.characterPrefab, 
		                     spawnPoint.position, 
		                     spawnPoint.rotation)
			as GameObject;
		
		//ustawienie danych (statystyk itp)
		setCharacterDataFromPrefab(player, playerCharacter);
		
		//zmiana nazwy - jak juz sie tworzy w czasie gry
		player.name = "Player";

		return player;
	}
	
	/// <summary>
	/// Sets the character data from prefab.
	/// 
	/// </summary>
	public static void setCharacterDataFromPrefab(GameObject obj, CharacterData playerCharacter){
		// The character prefab must carry CharacterStats, or the assignments below throw.
		CharacterStats stats = obj.GetComponent<CharacterStats>();
		
		//set stats and material
		stats.walkStats.data = playerCharacter.stats;
		stats.attackStats.stats = playerCharacter.attackStats;
		
		// Zero or a negative distance keeps the camera distance already on the prefab.
		if((float)playerCharacter.cameraDistance > 0)
			stats.cameraDistance = playerCharacter.cameraDistance;
		
		// Mass is applied only when positive and only if the object has a rigidbody.
		if(playerCharacter.mass > 0 && obj.rigidbody!= null)
			obj.rigidbody.mass = playerCharacter.mass;
		
		//wielkosc postaci
		obj.transform.localScale = Vector3.one * playerCharacter.scale;
		
		//set material
		stats.characterRenderer.material = playerCharacter.material;
		
		//skala celownika
		if(playerCharacter.lookatHeight > 0)
			stats.lookatHeight = playerCharacter.lookatHeight;
		else
			stats.lookatHeight *= playerCharacter.scale;
		
		//multiplayer nickname might need adjusting
		if(GameState.MultiplayerMode){
			Transform nickname = obj.transform.FindChild("Nickname");
			if(nickname != null){
				// Dividing out the character scale keeps the nickname at its prefab size; e.g.
				// scale 2 halves its local scale.
				nickname.transform.localScale /= playerCharacter.scale;
			}
		}
	}
}
