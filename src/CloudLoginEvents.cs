/*
 * On Awake, has the shared cloud prefs manager register its connect events.
 */
using UnityEngine;

using BrainCloud;

public class CloudLoginEvents : MonoBehaviour {

	void Awake () {
		CloudPrefsManager.Instance.initConnectEvents();
	}

}
