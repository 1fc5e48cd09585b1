/*
 * Loads the scene given by SceneManager.multiplayerGameSelect when OpenMultiplayerScene is called.
 */
using UnityEngine;

public class MultiplayerSceneOpener : MonoBehaviour
{
	public void OpenMultiplayerScene()
	{
		Application.LoadLevel(SceneManager.multiplayerGameSelect);
	}
}
