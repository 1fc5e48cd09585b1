/*
 * Holds the scene-wide game flags in a lazily found or created singleton. Other code reads these
 * flags to gate gameplay features. Two static settings, multiplayer mode and
 * tutorial-from-multiplayer, live outside any instance.
 */
using UnityEngine;

public class GameState : GameStateBase
{
	private static GameState instance;
	
	public bool timeChallenge;
	public bool timeChallengeFinished;
	public bool timeChallengeStarting;
	
	public bool parentSwitched;
	
	/// <summary>
	/// Static, so the value is kept outside any GameState object. It defaults to true.
	/// </summary>
	private static bool multiplayerMode = true;
	private static bool tutorialFromMultiplayer = false;
	
	public static GameState Instance
	{
		get
		{
			// Looks for an object named exactly "GameState". It reuses that object's component, or
			// adds one if missing. If no such object exists, it creates one. The result is cached
			// in the static field.
			if(instance == null)
			{
				GameObject gs = GameObject.Find("GameState");
				
				if(gs != null)
				{
					GameState comp = gs.GetComponent<GameState>();
					if(comp != null)
					{
						instance = comp;
					}
					else
					{
						instance = gs.AddComponent<GameState>();
					}
				}
				else
				{
					GameObject go = new GameObject("GameState");
					instance = go.AddComponent<GameState>();
				}
			}
			
			return instance;
		}
	}

	/// <summary>
	/// Records whether this is a time challenge and clears the pause, loading, scene-initialized
	/// and cinematic flags. It takes a parameter, so it overloads the base StartState instead of
	/// replacing it.
	/// </summary>
	public void StartState(bool isTimeChallenge)
	{
		timeChallenge = isTimeChallenge;
		
		activeMainGameplay = false;
		initializedScene = false;
		cinematicAcive = false;
		pausedGame = false;
	}
	
	public static bool MultiplayerMode
	{
		get
		{
			return multiplayerMode;
		}
		set
		{
			multiplayerMode = value;
		}
	}
	
	public static bool TutorialFromMultiplayer
	{
		get
		{
			return tutorialFromMultiplayer;
		}
		set
		{
			tutorialFromMultiplayer = value;
		}
	}
}
