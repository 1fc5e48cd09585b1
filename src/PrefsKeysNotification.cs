/// <summary>
/// Holds the PlayerPrefs key names that NotificationController shares between its pause and resume
/// handling, plus a yes/no flag stored as 1 or 0. The getter reports true when the flag key is
/// missing but writes 0 at the same time. So the first call returns true, and later calls return
/// false until the setter stores true.
/// </summary>
public class PrefsKeysNotification
{

    public static string notification_show_count_v100_key = "notification_show_count_v100";
    public static string last_notification_delay_key = "last_notification_delay";
    public static string last_pause_timestamp_key = "last_pause_timestamp";

    static string ask_about_notif_permission_ios_key = "ask_notif_permission_ios";
    public static void setAskAboutNotifPermission(bool value)
    {
        if (value)
        {
            UnityEngine.PlayerPrefs.SetInt(ask_about_notif_permission_ios_key, 1);
        }
        else
        {
            UnityEngine.PlayerPrefs.SetInt(ask_about_notif_permission_ios_key, 0);
        }
    }

    public static bool getAskAboutNotifPermission()
    {
        if (UnityEngine.PlayerPrefs.HasKey(ask_about_notif_permission_ios_key))
        {
            if (UnityEngine.PlayerPrefs.GetInt(ask_about_notif_permission_ios_key) == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            UnityEngine.PlayerPrefs.SetInt(ask_about_notif_permission_ios_key, 0);
            return true;
        }
    }
}
