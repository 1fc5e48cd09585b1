using UnityEngine;

/// <summary>
/// Initialize object - initialization called from GameflowController.cs
/// In afterAwake(), any changes and initialization must be done AFTER initializing the scene
/// !!! Use ONLY for INITIALIZATION - inputs must be handled elsewhere
/// !!! Objects must be placed in the gameflow or will be instantiated independently in each scene
/// </summary>
public class ObjectInitializer : MonoBehaviour {
	
	/// <summary>
	/// The character initializer - in the scene
	/// </summary>
	public MainCharacterInitializer characterInit;
	
	/// <summary>
	/// The stuff initializer - initializes hats, glasses etc
	/// </summary>
	public StuffInitializer stuffInitializer;
	
	/// <summary>
	/// Reference to gameflow controller, assigned while initializing
	/// </summary>
	private GameflowController gameFlow;

    /// <summary>
    /// Initializes the scene.
    /// </summary>
    /// <param name="gf">Gameflow controller</param>
	public void initializeScene(GameflowController gf){
		// The saved Character selection indexes MainCharacters directly, so it must be in range.
		gameFlow = gf;
		
		//initialize the character
		GameObject player = characterInit.InitializeCharacter(
		                    MainCharacters.Instance.characters[PrefsKeys.getSelectedStuff(
		                       PrefsKeys.StuffType.Character)] );
		
		// The spawned prefab must carry a CollisionHandler; it shares the gameflow's move
		// controller.
		player.GetComponent<CollisionHandler>().moveController = gameFlow.moveController;
		
		//control objects in game flow
		gameFlow.setPlayerObject(player);
		
		//initialize staff
		stuffInitializer.setPlayer(player.GetComponent<CharacterStats>());
		// Must run after setPlayer, because items attach to the grips of this player's
		// CharacterStats.
		stuffInitializer.initializeStuff();
	}
	
	
	//multiplayer initializer
	public void initializeMultiplayerScene(){
	}
}
