using UnityEngine;

/// <summary>
/// A gold pickup: the player touching it gets goldValue gold, a RandomSpawner that placed it counts
/// it as used, and it goes.
/// </summary>
public class GoldScript : MonoBehaviour
{
	public int goldValue = 1;

	void OnTriggerEnter(Collider col)
	{
		if (((1 << col.gameObject.layer) & GameplayResources.Instance.playerLayer.value) == 0)
		{
			return;
		}
		GameplayResources.Instance.addGold(goldValue, true, PrefsKeysMain.ResourcesSource.None);
		Transform parentObj = transform.parent;
		if (parentObj != null)
		{
			RandomSpawner spawner = parentObj.GetComponent<RandomSpawner>();
			if (spawner != null)
			{
				spawner.addUsedCount(1);
			}
		}
		Destroy(gameObject);
	}
}
