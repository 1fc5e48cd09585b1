// Stand-in for UnionAssets' notification services: local notifications are kept and logged, never shown.
using System.Collections.Generic;
using UnityEngine;

public class AndroidNotificationTemplate
{
	public int id;
	public string title;
	public string message;
	public int delaySeconds;
}

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
	public readonly List<AndroidNotificationTemplate> scheduled = new List<AndroidNotificationTemplate>();
	int lastId;

	public int ScheduleLocalNotification(string title, string message, int seconds)
	{
		lastId++;
		AndroidNotificationTemplate notification = new AndroidNotificationTemplate();
		notification.id = lastId;
		notification.title = title;
		notification.message = message;
		notification.delaySeconds = seconds;
		// Only kept and logged; nothing ever posts a notification to the device.
		scheduled.Add(notification);
		Debug.Log("AndroidNotificationManager: #" + lastId + " \"" + title + "\" in " + seconds + "s");
		return lastId;
	}

	public void CancelAllLocalNotifications()
	{
		Debug.Log("AndroidNotificationManager: cancelled " + scheduled.Count);
		scheduled.Clear();
	}
}

public class GoogleCloudMessageService : MonoBehaviour
{
}

public class IOSNotificationController : MonoBehaviour
{
}

public class ISN_Result
{
}
