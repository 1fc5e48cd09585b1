/*
 * Shows or hides the attached panel. showPopup plays the PanelAnimationInfo animation found in
 * Awake, while forceShowPopup switches the object's active state directly with no animation.
 */
using UnityEngine;

[RequireComponent (typeof (PanelAnimationInfo))]
public class InAppGUIController : MonoBehaviour {
	private PanelAnimationInfo panelAnimation;
	
	void Awake(){
		panelAnimation = GetComponent<PanelAnimationInfo>();
		if(panelAnimation == null){
			Debug.LogError("InAppGUIController, PanelAnimation == null!");
		}
	}
	
	public void showPopup(bool show){
		panelAnimation.Animate (show);
	}
	
	public void forceShowPopup(bool show){
		NGUITools.SetActive(this.gameObject, show);
	}
	
}
