using UnityEngine;

/// <summary>
/// Flags read by gameplay scripts to check whether play is active, paused or in a cinematic.
/// </summary>
public class GameStateBase: MonoBehaviour
{
	public bool pausedGame;
	public bool activeMainGameplay; //returns true if something is being loaded right now
	public bool initializedScene;
	public bool cinematicAcive; //returns true if a cinematic or quest is being played
	
	/// <summary>
	/// Not virtual, so a call through a GameStateBase reference always runs this one, not
	/// GameState.StartState.
	/// </summary>
	public void StartState()
	{
		Debug.LogWarning("GameStateBase: using base class StartState - yu should write it in GameState to customize game start behaviour");
		
		activeMainGameplay = false;
		initializedScene = false;
		cinematicAcive = false;
		pausedGame = false;
	}
}
