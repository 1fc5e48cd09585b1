/*
 * Shows and hides a reconnect dialog whose message, room name and pause time are shared through
 * static fields. Retrying looks up the menu controller and joins the stored room name, then hides
 * the dialog. Hiding always resets PauseTime to 0 before animating the panel out.
 */
using UnityEngine;
public class ReconnectDialog : MonoBehaviour
{
    /// <summary>
    /// Static, so its value is shared across every dialog instance; Reset zeroes it.
    /// </summary>
    public static float PauseTime;
    /// <summary>
    /// Room joined by TryLoadLevel; static so it can be set before the dialog exists.
    /// </summary>
    public static string RoomName = string.Empty;
    public UILabel MsgLabel;
    private PanelAnimationInfo animationInfo;
    private void Awake()
    {
        this.animationInfo = this.GetComponent<PanelAnimationInfo>();
    }

    public void Hide()
    {
        this.Reset();
        this.animationInfo.Animate(false, false);
    }

    public void TryLoadLevel()
    {
        MultiplayerMenuController menuController = FindObjectOfType<MultiplayerMenuController>();
        if (menuController)
        {
            menuController.joinGamePressed(RoomName);
        }
        else
        {
            Debug.LogError("MultiplayerMenuController not found!");
        }
        // Runs whether or not the controller was found, so the dialog closes on failure too.
        this.Hide();
    }

    public void Show(string text)
    {
        // Hides any loading indicator first so it doesn't sit over the dialog.
        InfoFeedback.Instance.hideLoading();
        if (this.MsgLabel != null)
        {
            this.MsgLabel.text = text;
        }
        this.animationInfo.Animate(true, false);
    }

    public void Reset()
    {
        ReconnectDialog.PauseTime = 0;
    }
}
