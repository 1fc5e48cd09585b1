/*
 * Gives the player gemValue gems when an object on a player layer enters this trigger. It then
 * tells a RandomSpawner on the parent that one more item was used, and destroys the gem.
 */
using UnityEngine;

public class GemScript : MonoBehaviour {
    public int gemValue = 1;

    public void addGems()
    {
        GameplayResources.Instance.addGems(gemValue, PrefsKeysMain.ResourcesSource.None);
    }

    void collectGem()
    {
        addGems();

        Transform parentObj = transform.parent;
        if (parentObj != null) {
            RandomSpawner spawner = parentObj.gameObject.GetComponent<RandomSpawner>();
            if(spawner)
            {
                spawner.addUsedCount(1);
            }
        }
        Destroy(gameObject);
    }

    void OnTriggerEnter(Collider col) {
		// Turns the layer number into a single bit to test against the mask; layer 8 gives 256.
		int colLayerMask = 1<< col.gameObject.layer;
		if ((colLayerMask & GameplayResources.Instance.playerLayer.value) != 0) {
            collectGem();
        }
	}
}
