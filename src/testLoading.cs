/*
 * Three seconds after Awake, asks Levels to load the selected level, but only if a level was
 * already active at Awake.
 */
using UnityEngine;

public class testLoading : MonoBehaviour {


	void Awake () {
		if (Levels.Instance.isLevelActive) Invoke("loadSelectedLevel", 3);
	}
	
	private void loadSelectedLevel()
	{
		Levels.Instance.actualLoadSelectedLevel();
	}

}
