/*
 * Pairs a receiver object with a method name for configured events, and sends messages by method
 * name to active objects.
 */
using UnityEngine;

[System.Serializable]
public class EventReceiverData
{
	public GameObject receiver;
	public string method;
	public GameObject sender;
}

public static class StaticHelpers {
	
	/// Sends a custom message to a target Game Object
	public static void SendCustomMessage(GameObject receiver_, string fn, GameObject sender)
	{
		if (string.IsNullOrEmpty(fn)) {
			return;
		}

		// Inactive receivers are skipped; DontRequireReceiver makes a missing method silent
		// instead of logging an error.
		if (receiver_ != null && receiver_.gameObject.activeInHierarchy)
		{				
			receiver_.SendMessage(fn, sender, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public static float iOSVersion {
		get {
			float v = -1;
			return v;
		}
	}
	
	public static void Log(string txt)
	{
	}
	
	public static void showLog(string txt)
	{
		Log(txt);
	}
}
