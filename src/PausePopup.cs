/*
 * Shows or hides the pause menu's restart, main menu, return and close buttons and its background
 * together. On show, the three button rows are moved to a height chosen by everyPlayOn. When it is
 * true they use the restart row's starting y from Start; otherwise they use y zero. Hiding leaves
 * the positions as they were.
 */
using UnityEngine;

public class PausePopup : MonoBehaviour {

	[System.Serializable]
	public class GUIElements
	{
		public PanelAnimationInfo restartButtonAnimation;
		public PanelAnimationInfo mainMenuButtonAnimation;
		public PanelAnimationInfo returnButtonAnimation;
		public PanelAnimationInfo closeButtonAnimation;
		public PanelAnimationInfo backgroundAnimation;

		public Transform restartPosition;
		public Transform mainMenuPosition;
		public Transform returnPosition;	
	}

	float everyPlayOnButtonsY;	

	bool everyPlayOn;
	
	public GUIElements elements;

	void Start()
	{
		// Captured once in Start, before showPopup can move the restart row, so its designed
		// height survives later calls.
		everyPlayOnButtonsY = elements.restartPosition.localPosition.y;
    }

	public void showPopup(bool show, bool everyPlayOn)
	{
		if (show)
		{
			this.everyPlayOn = everyPlayOn;

			// All three rows take the same y and keep their own x and z.
			if (everyPlayOn)
			{
				elements.restartPosition.localPosition = new Vector3(elements.restartPosition.localPosition.x, everyPlayOnButtonsY, elements.restartPosition.localPosition.z);
				elements.mainMenuPosition.localPosition = new Vector3(elements.mainMenuPosition.localPosition.x, everyPlayOnButtonsY, elements.mainMenuPosition.localPosition.z);
				elements.returnPosition.localPosition = new Vector3(elements.returnPosition.localPosition.x, everyPlayOnButtonsY, elements.returnPosition.localPosition.z);
            }
			else
			{
				elements.restartPosition.localPosition = new Vector3(elements.restartPosition.localPosition.x, 0, elements.restartPosition.localPosition.z);
				elements.mainMenuPosition.localPosition = new Vector3(elements.mainMenuPosition.localPosition.x, 0, elements.mainMenuPosition.localPosition.z);
				elements.returnPosition.localPosition = new Vector3(elements.returnPosition.localPosition.x, 0, elements.returnPosition.localPosition.z);
			}
		}
		
		elements.restartButtonAnimation.Animate(show);
		elements.mainMenuButtonAnimation.Animate(show);	
		elements.returnButtonAnimation.Animate(show);
		elements.closeButtonAnimation.Animate(show);
		elements.backgroundAnimation.Animate(show);
	}
}
