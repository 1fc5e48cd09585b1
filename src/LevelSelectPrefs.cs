using UnityEngine;
using System.Collections;

/// <summary>
/// Remembers which child the centered scroll list sits on, keyed by SaveAs.
/// </summary>
public class LevelSelectPrefs : MonoBehaviour {
		
	public string SaveAs;
	private UICenterOnChild centerScript;
	// Use this for initialization
	void Awake () {
		centerScript = GetComponent<UICenterOnChild>();
	}
	
	void Start () {
		StartCoroutine ("initialize");
	}

	IEnumerator initialize(){
		// So that NGUI Updates have time to recalculate the positions of the Widgets
		yield return new WaitForEndOfFrame();
		// A saved index past the child count throws here.
		Transform toCenterOn = transform.GetChild (PlayerPrefs.GetInt (SaveAs, 0));
		centerScript.CenterOn (toCenterOn);
		yield return null;
	}

	public void SaveToPrefs(){
		int index = 0;
		foreach (Transform child in transform) {
			// If no child is centered, nothing is saved.
			if(centerScript.centeredObject == child.gameObject){
				PlayerPrefs.SetInt(SaveAs,index);
				return;
			}
			index ++;
		}
	}
}
