using UnityEngine;

/// <summary>
/// The level's HUD: points, gold and gems, the timer and countdown, the labels that pop up for
/// points and combos, the control buttons (joystick, jump, scratch, interaction, pause, doors), and
/// the popups it opens (pause, tips, locked door, shop, daily reward) over the level's loading screen.
/// </summary>
public class GameGUIController : MonoBehaviour
{
	/// <summary>
	/// Seconds a points or combo label stays up.
	/// </summary>
	public const float LABEL_TIME = 1.5f;

	[System.Serializable]
	public class HudElements
	{
		public PanelAnimationInfo pointsPanel;
		public UILabel pointsLabel;
		public PanelAnimationInfo resourcesPanel;
		public UILabel goldLabel;
		public UILabel gemsLabel;
		public PanelAnimationInfo timerPanel;
		public UILabel timerLabel;
		public PanelAnimationInfo countdownPanel;
		public UILabel countdownLabel;
		public UILabel singlePointsLabel;
		public UILabel partialComboLabel;
		public UILabel completedComboLabel;
		public PanelAnimationInfo joystick;
		public PanelAnimationInfo jumpButton;
		public PanelAnimationInfo scratchButton;
		public PanelAnimationInfo interactionButton;
		public PanelAnimationInfo pauseButton;
		public PanelAnimationInfo doorButton;
		public PanelAnimationInfo loadingPanel;
	}

	public HudElements hud;
	public PausePopup pausePopup;
	public TipPopup tipPopup;
	public UnlockLevelPopup unlockLevelPopup;
	public InAppGUIController shopPopup;
	public DailyBonusGUIController dailyBonusPopup;

	private float singlePointsUntil;
	private float partialComboUntil;
	private float completedComboUntil;

	void Update()
	{
		clearWhenDue(hud.singlePointsLabel, singlePointsUntil);
		clearWhenDue(hud.partialComboLabel, partialComboUntil);
		clearWhenDue(hud.completedComboLabel, completedComboUntil);
	}

	void clearWhenDue(UILabel label, float until)
	{
		if (label != null && label.text != string.Empty && Time.time >= until)
		{
			label.text = string.Empty;
		}
	}

	/// <summary>
	/// Shows or hides the playing HUD: points, resources, controls and pause; the timer and the
	/// countdown only where asked. resetLabels clears the points and combo labels.
	/// </summary>
	public void showHud(bool show, bool showTimer, bool showCountdown, bool resetLabels = false)
	{
		animate(hud.pointsPanel, show);
		animate(hud.resourcesPanel, show);
		animate(hud.joystick, show);
		animate(hud.jumpButton, show);
		animate(hud.scratchButton, show);
		animate(hud.pauseButton, show);
		animate(hud.timerPanel, show && showTimer);
		animate(hud.countdownPanel, show && showCountdown);
		if (resetLabels)
		{
			setText(hud.singlePointsLabel, string.Empty);
			setText(hud.partialComboLabel, string.Empty);
			setText(hud.completedComboLabel, string.Empty);
		}
	}

	/// <summary>
	/// Hides the whole HUD, the door and interaction buttons too.
	/// </summary>
	public void hideHud()
	{
		showHud(false, false, false);
		animate(hud.interactionButton, false);
		animate(hud.doorButton, false);
	}

	/// <summary>
	/// Uncovers the level, with its popups closed.
	/// </summary>
	public void hideMainLoading()
	{
		animate(hud.loadingPanel, false);
		hidePopup(pausePopup);
		if (tipPopup != null)
		{
			tipPopup.hideTip();
		}
		hidePopup(unlockLevelPopup);
		hidePopup(shopPopup);
	}

	static void hidePopup(Component popup)
	{
		if (popup != null)
		{
			animate(popup.GetComponent<PanelAnimationInfo>(), false);
		}
	}

	public void updatePoints(int points)
	{
		setText(hud.pointsLabel, points.ToString());
	}

	public void setResources(int gold, int gems)
	{
		setText(hud.goldLabel, gold.ToString());
		setText(hud.gemsLabel, gems.ToString());
	}

	public void showResources(bool show)
	{
		animate(hud.resourcesPanel, show);
	}

	public void updateTimer(string time, Color color)
	{
		setText(hud.timerLabel, time);
		if (hud.timerLabel != null)
		{
			hud.timerLabel.color = color;
		}
	}

	/// <summary>
	/// An empty value hides the countdown.
	/// </summary>
	public void showCountDown(string value)
	{
		setText(hud.countdownLabel, value);
		animate(hud.countdownPanel, !string.IsNullOrEmpty(value));
	}

	public void showSinglePoints(int points, string objectName, Color color)
	{
		showLabel(hud.singlePointsLabel, objectName + " +" + points, color);
		singlePointsUntil = Time.time + LABEL_TIME;
	}

	/// <summary>
	/// A multiplier above 1 is shown after the points, e.g. "VASES +50 x3".
	/// </summary>
	public void showPartialComboPoints(int points, string comboName, int multiplier, Color color)
	{
		showLabel(hud.partialComboLabel, comboName + " +" + points + (multiplier > 1 ? " x" + multiplier : string.Empty), color);
		partialComboUntil = Time.time + LABEL_TIME;
	}

	public void showCompletedComboLabel(string text, Color color)
	{
		showLabel(hud.completedComboLabel, text, color);
		completedComboUntil = Time.time + LABEL_TIME;
	}

	public void showJoystick()
	{
		animate(hud.joystick, true);
	}

	public void showJump()
	{
		animate(hud.jumpButton, true);
	}

	public void showScratch()
	{
		animate(hud.scratchButton, true);
	}

	public void showInteraction()
	{
		animate(hud.interactionButton, true);
	}

	public void showInteractionButton(bool show)
	{
		animate(hud.interactionButton, show);
	}

	public void showDoorInteractionButton(bool show)
	{
		animate(hud.doorButton, show);
	}

	public void showDoorInteractionPopup(LevelParams levelToUnlock, LevelParams levelRequired, int starsRequired)
	{
		animate(hud.doorButton, false);
		unlockLevelPopup.showLockedDoorPopup(levelToUnlock, levelRequired, starsRequired);
	}

	public void hideDoorInteractionPopup()
	{
		unlockLevelPopup.hideLockedDoorPopup();
	}

	/// <summary>
	/// A time-challenge tip stays until hidden and drops other tips meanwhile; a plain tip fades
	/// after autoFadeDuration (0: stays). closeWithOk false asks yes or no, and yes runs callback.
	/// </summary>
	public void showTip(bool timeChallenge, bool closeWithOk, string text, float autoFadeDuration, PopupCallbackManager.popupCallbackMethod callback = null)
	{
		if (timeChallenge)
		{
			tipPopup.showTimeChallengeTip(closeWithOk, text, callback);
		}
		else
		{
			tipPopup.showTip(closeWithOk, text, autoFadeDuration, callback);
		}
	}

	public void hideTip()
	{
		tipPopup.hideTip();
	}

	/// <summary>
	/// The pause popup replaces the HUD; its layout follows the replays setting.
	/// </summary>
	public void showPausePopup(bool show)
	{
		pausePopup.showPopup(show, PrefsKeysMain.getReplaysOn());
	}

	public void showShop(bool show)
	{
		shopPopup.showPopup(show);
	}

	public void showDailyBonus(int day)
	{
		dailyBonusPopup.showDay(day);
	}

	void showLabel(UILabel label, string text, Color color)
	{
		if (label == null)
		{
			return;
		}
		label.text = text;
		label.color = color;
	}

	static void setText(UILabel label, string text)
	{
		if (label != null)
		{
			label.text = text;
		}
	}

	static void animate(PanelAnimationInfo panel, bool show)
	{
		if (panel != null)
		{
			panel.Animate(show);
		}
	}
}
