/*
 * Erases every saved PlayerPrefs key once, when the scene starts.
 */
using UnityEngine;

public class PrefsDeleter : MonoBehaviour {

	void Start () {
		PlayerPrefs.DeleteAll();
	}

	void Update () {

    }

}
