/*
 * Empties Unity's asset cache as soon as this component starts.
 */
using UnityEngine;

public class CacheClearer : MonoBehaviour {

	void Start () {
		Caching.CleanCache ();
	}
}
