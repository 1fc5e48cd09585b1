/*
 * At wake, sets an icon and a localized label for the current mode. Both are hidden when
 * multiplayer is disabled in the config; otherwise GameState picks the multiplayer or singleplayer
 * sprite and text.
 */
using UnityEngine;

public class GameModeStatus : MonoBehaviour {

	private UISprite modeIcon;
	private UILabel gameModeLabel;
	private const string MULTIPLAYER_ICON = "multiplayer_btn";
	private const string SINGLEPLAYER_ICON = "singleplayer_btn";
	
	void Awake () {
		modeIcon = GetComponent<UISprite>();
		gameModeLabel = GetComponentInChildren<UILabel>();

		if (!ConfigData.MULTIPLAYER_ENABLED) {
			modeIcon.enabled = false;
			gameModeLabel.text = string.Empty;
		} else {
			if (GameState.MultiplayerMode) {
				modeIcon.spriteName = MULTIPLAYER_ICON;
				gameModeLabel.text = Localization.Get("multiplayer");
			} else {
				modeIcon.spriteName = SINGLEPLAYER_ICON;
				gameModeLabel.text = Localization.Get("singleplayer");
			}
		}
	}
}
