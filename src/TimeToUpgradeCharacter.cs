/*
 * Shows the upgrade panel while slowing game time almost to a stop, and restores normal time on
 * hide.
 */
using UnityEngine;

public class TimeToUpgradeCharacter : MonoBehaviour {

	public PanelAnimationInfo panelAnimation;

	public void show() {
		panelAnimation.Animate (true);
		Time.timeScale = 0.0000001f;
	}

	public void hide() {
		Time.timeScale = 1f;
		panelAnimation.Animate (false);
	}
}
