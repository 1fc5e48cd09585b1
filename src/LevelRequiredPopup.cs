/*
 * Shows a text popup that keeps the level passed in, animated by the PanelAnimationInfo that Awake
 * fetches from the same GameObject.
 */
using UnityEngine;

public class LevelRequiredPopup : MonoBehaviour {

	PanelAnimationInfo panelAnimation;

	public UILabel mainText;
	
	public LevelParams levelTimeChallenge;

	void Awake()
	{
		panelAnimation = GetComponent<PanelAnimationInfo>();
	}

	public void showPopup(string text, LevelParams levelTimeChallenge)
	{
		this.levelTimeChallenge = levelTimeChallenge;
		
		mainText.text = text;
		panelAnimation.Animate(true);
	}
	
	public void closePopup()
	{
		panelAnimation.Animate(false);
	}
}
