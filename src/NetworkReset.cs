/*
 * Resets a match: every player is teleported to a distinct random spawn point, and the scene is
 * reset half a second later.
 */
using UnityEngine;

public class NetworkReset : MonoBehaviour
{
    public void ResetAll()
    {
        FindObjectOfType<NetworkSpawnController>().ResetPlayersToRandomSpawnPoints(true);
        // The method is invoked by its name string, so renaming resetPlayer would stop this call
        // from finding it.
        Invoke("resetPlayer", 0.5f);
    }

    private void resetPlayer()
    {
        MultiplayerSceneInitializer.Instance.ResetScene();
    }
}
