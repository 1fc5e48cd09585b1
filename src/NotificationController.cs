/*
 * Schedules Android local reminder notifications when the app is paused and cancels them when it
 * resumes. Each delay is chosen from a stored count of reminders already judged shown. The pause
 * branch saves a timestamp and the chosen delay to PlayerPrefs under the PrefsKeysNotification
 * keys. On resume, checkIfNotificationWasShown compares the elapsed time against that delay and
 * bumps the count before everything pending is cancelled. The static Instance reuses a controller
 * found in the scene or creates one, and notificationsScheduled counts setNotification calls since
 * the last clear.
 */
using UnityEngine;

public class NotificationController : MonoBehaviour
{
    static NotificationController instance;

    public static NotificationController Instance
    {

        get
        {
            // An instance found in the scene is kept across scene loads right here; a freshly
            // created one is only marked that way if StartState later runs on it.
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<NotificationController>();
                if (instance != null)
                {
                    DontDestroyOnLoad(instance.gameObject);
                }
                else
                {
                    GameObject controller = new GameObject("NotificationController");
                    instance = controller.AddComponent<NotificationController>();
                }
            }

            return instance;
        }

    }

    string screenshot_path;

    public static int notificationsScheduled;
    #region private api methods

    static int notification_id = -1;

    /// <summary>
    /// Runs the same check-then-clear as a resume, so a reminder whose delay ran out while the app
    /// was closed is still counted at startup.
    /// </summary>
    public void StartState()
    {
        requestNotificationPermissionsIOS();
        checkIfNotificationWasShown();
        DontDestroyOnLoad(this);
        clearAllNotifications();
    }

    private void OnApplicationQuit()
    {

    }


    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            if (!ConfigData.LOCAL_NOTIFICATION_ENABLED)
            {
                return;
            }

            StaticHelpers.Log("NotificationController. try to schedule");

            // Seconds since DateTime.MinValue in local time, a value in the tens of billions; it
            // is saved as a round-trip string because a float near 6e10 can only step by 4096
            // seconds.
            double timestamp = (System.DateTime.Now.Subtract(System.DateTime.MinValue)).TotalSeconds;
            SetDouble(PrefsKeysNotification.last_pause_timestamp_key, timestamp);

            // With NOTIFICATION_SAFE off, pending reminders are cancelled once here and restart
            // queues extra, longer reminders below; with it on, setNotification clears before
            // every schedule instead.
            bool restart = false;
            if (!ConfigData.NOTIFICATION_SAFE)
            {
                clearAllNotifications();
                restart = true;
            }


            // The stored count picks the next delay: 0 gives fast, 1 gives medium, 2 or 3 give
            // slow, and 4 or more give mega-slow. The delay written to last_notification_delay_key
            // is what the resume check measures against.
            if (PlayerPrefs.HasKey(PrefsKeysNotification.notification_show_count_v100_key))
            {
                int notification_show_count = PlayerPrefs.GetInt(PrefsKeysNotification.notification_show_count_v100_key);


                if (notification_show_count == 0)
				{
					// The fast reminder is only scheduled while getTotalTimePlayed is under 300,
					// but the fast delay is recorded on the next step either way.
					if(PrefsKeysMain.getTotalTimePlayed(0) < 300)
					{
						setNotification(NotificationConfig.Notification_delay_seconds_fast, Localization.Get(NotificationConfig.notification_key_fast), Localization.Get(NotificationConfig.notification_title));
					}
					
					PlayerPrefs.SetInt(PrefsKeysNotification.last_notification_delay_key, NotificationConfig.Notification_delay_seconds_fast);

					if (restart)
					{
						setNotification(NotificationConfig.Notification_delay_seconds_medium, Localization.Get(NotificationConfig.notification_key_medium), Localization.Get(NotificationConfig.notification_title));
						setNotification(NotificationConfig.Notification_delay_seconds_mega_slow, Localization.Get(NotificationConfig.notification_key_mega_slow), Localization.Get(NotificationConfig.notification_title));
					}
				}
                else if (notification_show_count == 1)
                {
                    setNotification(NotificationConfig.Notification_delay_seconds_medium, Localization.Get(NotificationConfig.notification_key_medium), Localization.Get(NotificationConfig.notification_title));
                    PlayerPrefs.SetInt(PrefsKeysNotification.last_notification_delay_key, NotificationConfig.Notification_delay_seconds_medium);

                }
                else if (notification_show_count == 2 || notification_show_count == 3)
                {
                    setNotification(NotificationConfig.Notification_delay_seconds_slow, Localization.Get(NotificationConfig.notification_key_slow), Localization.Get(NotificationConfig.notification_title));
                    PlayerPrefs.SetInt(PrefsKeysNotification.last_notification_delay_key, NotificationConfig.Notification_delay_seconds_slow);
                }
                else if (notification_show_count >= 4)
                {
                    setNotification(NotificationConfig.Notification_delay_seconds_mega_slow, Localization.Get(NotificationConfig.notification_key_mega_slow), Localization.Get(NotificationConfig.notification_title));
                    PlayerPrefs.SetInt(PrefsKeysNotification.last_notification_delay_key, NotificationConfig.Notification_delay_seconds_mega_slow);
                }
                else
                {
                    // Only a negative stored count reaches this branch; it is treated like the
                    // medium step and the count is replaced by 1.
                    setNotification(NotificationConfig.Notification_delay_seconds_medium, Localization.Get(NotificationConfig.notification_key_medium), Localization.Get(NotificationConfig.notification_title));
                    PlayerPrefs.SetInt(PrefsKeysNotification.notification_show_count_v100_key, 1);
                    PlayerPrefs.SetInt(PrefsKeysNotification.last_notification_delay_key, NotificationConfig.Notification_delay_seconds_medium);
                }
            }
            else
            {
				if(PrefsKeysMain.getTotalTimePlayed(0) < 300)
				{
					setNotification(NotificationConfig.Notification_delay_seconds_fast, Localization.Get(NotificationConfig.notification_key_fast), Localization.Get(NotificationConfig.notification_title));
				}
				if (restart)
				{
					setNotification(NotificationConfig.Notification_delay_seconds_mega_slow, Localization.Get(NotificationConfig.notification_key_mega_slow), Localization.Get(NotificationConfig.notification_title));
					setNotification(NotificationConfig.Notification_delay_seconds_medium, Localization.Get(NotificationConfig.notification_key_medium), Localization.Get(NotificationConfig.notification_title));
				}
                // With no count stored yet, this pause is treated as the first one, so the count
                // starts at 0 and the fast delay is recorded.
                PlayerPrefs.SetInt(PrefsKeysNotification.notification_show_count_v100_key, 0);
                PlayerPrefs.SetInt(PrefsKeysNotification.last_notification_delay_key, NotificationConfig.Notification_delay_seconds_fast);
            }

			if (restart)
			{
				setNotification(NotificationConfig.Notification_delay_seconds_ultra_slow, Localization.Get(NotificationConfig.notification_key_ultra_slow), Localization.Get(NotificationConfig.notification_title));
			}

            int notification_show_count_check_show = PlayerPrefs.GetInt(PrefsKeysNotification.notification_show_count_v100_key);
        }
        else
        {
            checkIfNotificationWasShown();
            clearAllNotifications();
        }
    }

    //Make sure to write double as string so PlayerPrefs could read it with enough precision
    private static void SetDouble(string key, double value)
    {
        //the R switch is converting all the doubles to doubles with more precision
        PlayerPrefs.SetString(key, DoubleToString(value));
    }

    /// <summary>
    /// Falls back to defaultValue only when the key is absent; a stored empty string reads as 0
    /// through StringToDouble.
    /// </summary>
    private static double GetDouble(string key, double defaultValue)
    {
        //a bit overkill - the DoubleToString is not modifying the
        //number in this case at all (we're using double no string convert)
        string defaultValueString = DoubleToString(defaultValue);
        return StringToDouble(PlayerPrefs.GetString(key, defaultValueString));
    }

    private static double GetDouble(string key)
    {
        return GetDouble(key, 0);
    }

    private static string DoubleToString(double target)
    {
        //the R switch is converting all the doubles to doubles with more precission
        return target.ToString("R");
    }

    /// <summary>
    /// Null or empty text reads as 0; any other text that is not a number makes double.Parse throw.
    /// </summary>
    private static double StringToDouble(string target)
    {
        if (string.IsNullOrEmpty(target))
            return 0.0;
        return double.Parse(target);
    }


    /// <summary>
    /// A reminder counts as shown when more seconds have passed since the last pause than the delay
    /// stored for it. For example, with a delay of 3600 and a resume after 4000 seconds, the count
    /// goes from 1 to 2 and the next pause picks the slow delay. Nothing changes unless all three
    /// keys exist.
    /// </summary>
    private static void checkIfNotificationWasShown()
    {
        if (PlayerPrefs.HasKey(PrefsKeysNotification.last_pause_timestamp_key) && PlayerPrefs.HasKey(PrefsKeysNotification.last_notification_delay_key))
        {
            double timestamp = System.DateTime.Now.Subtract(System.DateTime.MinValue).TotalSeconds;
            double time_since_last_pause = timestamp - GetDouble(PrefsKeysNotification.last_pause_timestamp_key);
            if (time_since_last_pause > PlayerPrefs.GetInt(PrefsKeysNotification.last_notification_delay_key))
            {

                if (PlayerPrefs.HasKey(PrefsKeysNotification.notification_show_count_v100_key))
                {
                    int notification_show_count = PlayerPrefs.GetInt(PrefsKeysNotification.notification_show_count_v100_key);

                    PlayerPrefs.SetInt(PrefsKeysNotification.notification_show_count_v100_key, notification_show_count + 1);
                }
            }
        }
    }

    private static void requestNotificationPermissionsIOS()
    {
        
    }

    private static void clearAllNotifications()
    {
        // The counter is reset even when no AndroidNotificationManager instance exists to cancel
        // through.
        notificationsScheduled = 0;
        if (AndroidNotificationManager.instance != null)
        {
            AndroidNotificationManager.instance.CancelAllLocalNotifications();
        }
        
    }

    private static void ResetAppBadgeIcon()
    {

    }


    private static void setNotification(int delay_seconds, string text, string title)
    {
		if(ConfigData.NOTIFICATION_SAFE)
		{
			clearAllNotifications();
		}
        // Keeps the id returned by the manager, overwriting the previous one, and then adds one to
        // notificationsScheduled.
        notification_id = AndroidNotificationManager.instance.ScheduleLocalNotification(title, text, delay_seconds);
		notificationsScheduled ++;
    }

    private static void OnNotificationScheduleResult(ISN_Result res)
    {

    }
    #endregion
}
