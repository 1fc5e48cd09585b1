/*
 * Also runs in the editor: setting change makes the next Update add a LocalizationFontChange to
 * every found UILabel that lacks one. It then clears the flag and logs how many were added.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LocalizationLabelModifier : MonoBehaviour {

	public bool change;

	void Update () {
		if (change) {
			ModifyScripts();
		}
	}

	void ModifyScripts(){
        change = false;
		UILabel[] labels = FindObjectsOfType<UILabel>();
		if (labels == null || labels.Length < 1) {
			return;
		}

		int count = 0;
		for(int i = 0, length = labels.Length; i < length ;i++){
			if(labels[i].GetComponent<LocalizationFontChange>() == null){
				labels[i].gameObject.AddComponent<LocalizationFontChange>();
				count ++;
			}
		}

		StaticHelpers.Log("CHANGED LABELS : " + count);

	}

}
