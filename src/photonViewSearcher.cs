/*
 * Setting change, even in edit mode, makes the next Update log the name of every PhotonView whose
 * viewID equals idToLookFor.
 */
using UnityEngine;
[ExecuteInEditMode]
public class photonViewSearcher : MonoBehaviour {

	public bool change;
	public int idToLookFor;

	// Use this for initialization
	void Start () {
		
	}

	void Update() {
		if (change) {
			change = false;
			PhotonView[] list = GameObject.FindObjectsOfType<PhotonView>();
			for (int i = 0; i < list.Length; i++) {
				if (list[i].viewID == idToLookFor) {
					Debug.Log(list[i].name);
				}
			}
		}
	}
}
