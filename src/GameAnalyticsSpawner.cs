/*
 * During Awake, creates an instance of obj at the origin unless a GameAnalytics component already
 * exists in the scene.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class GameAnalyticsSpawner : MonoBehaviour {
    public Object obj;

	void Awake () 
	{
		Debug.Log("GA.Awake");
		GameAnalytics existingObject = FindObjectOfType<GameAnalytics> ();
		if(existingObject == null)
		{
			spawnGAPrefab();
		}
	}

	private void spawnGAPrefab()
	{
		Instantiate(obj, Vector3.zero, Quaternion.identity);
	}
}
