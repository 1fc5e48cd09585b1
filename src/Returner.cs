/*
 * Loads the scene given by SceneManager.mainMenu when returnToMenu is called.
 */
using UnityEngine;

public class Returner : MonoBehaviour
{
    public void returnToMenu() {
        Application.LoadLevel(SceneManager.mainMenu);
    }
}
