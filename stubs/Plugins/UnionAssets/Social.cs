// Stand-in for UnionAssets' SPFacebook, SPShareUtility and AndroidSocialGate: sign-in as a local player; posts and shares are kept and logged, not sent.
using System.Collections.Generic;
using UnityEngine;

public class FacebookUserInfo
{
}

public class SPFacebook : SA_Singleton<SPFacebook>
{
	public readonly List<FacebookUserInfo> friendsList = new List<FacebookUserInfo>();
	public readonly List<string> posts = new List<string>();
	bool inited;
	bool loggedIn;

	public bool IsInited
	{
		get { return inited; }
	}

	public bool IsLoggedIn
	{
		get { return loggedIn; }
	}

	public string UserId
	{
		get { return loggedIn ? "local_player" : string.Empty; }
	}

	public void Init()
	{
		inited = true;
		Later(() => dispatch("facebook_inited"));
	}

	public void Login()
	{
		if (!inited)
		{
			dispatch("authentication_failed");
			return;
		}
		// Once Init has run, login succeeds at once with no login dialog or account.
		loggedIn = true;
		dispatch("authentication_succeeded");
	}

	public void Post(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", string actionName = "", string actionLink = "", string reference = "")
	{
		Keep("to " + toId + ": " + linkName + " " + linkCaption + " " + link);
	}

	public void PostImage(string caption, Texture2D image)
	{
		Keep(caption + " [image]");
	}

	public void LoadFrientdsInfo(int limit)
	{
		// Only the event is sent; friendsList is never filled.
		dispatch(loggedIn ? "friends_data_loaded" : "friends_failed_to_load");
	}

	void Keep(string post)
	{
		if (!loggedIn)
		{
			dispatch("post_failed");
			return;
		}
		// The post goes no further than this list and the log.
		posts.Add(post);
		Debug.Log("SPFacebook post: " + post);
		dispatch("post_succeeded", new FBResult("{\"id\":\"" + UserId + "_" + posts.Count + "\"}"));
	}
}

public static class SPShareUtility
{
	public static readonly List<string> shared = new List<string>();

	public static void TwitterShare(string status, Texture2D texture = null)
	{
		shared.Add(status);
		Debug.Log("SPShareUtility.TwitterShare: " + status + (texture != null ? " [image]" : ""));
	}
}

public static class AndroidSocialGate
{
	public static readonly List<string> shared = new List<string>();

	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern = "")
	{
		shared.Add(caption + ": " + message);
		Debug.Log("AndroidSocialGate.StartShareIntent: " + caption + ": " + message);
	}
}
