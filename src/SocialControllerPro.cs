/*
 * A persistent singleton that shares a message to Facebook or Twitter, optionally with a
 * screenshot. postFBScreenShot stores the texts and sets one pending-post flag. It then posts at
 * once if logged in, logs in if the plugin is initialized, or initializes the plugin and registers
 * event handlers. After that, OnInit requests login and OnAuth consumes the pending flag to post.
 * Screenshot posts wait screenShotTimeout seconds for ScreenShotController's capture and fall back
 * to text when none exists. Results reach the receiver given to setReceiver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnionAssets.FLE;

public class SocialControllerPro : MonoBehaviour {
	private static SocialControllerPro instance;
	public ScreenShotController screenShotController;
	/// <summary>
	/// The post to send once authentication succeeds. postFBScreenShot sets exactly one of the two
	/// flags, and authentication and post results reset them.
	/// </summary>
	private bool postAfterLogin;
	private bool postSimpleAfterLogin;
	private static int friends_limit;
	private string social_link = "https://itunes.apple.com/app/idYOUR_APP_ID";
	private string link_title = "Dog Simulator 2015";
	private string link_desc = "The Best Simulator out there";
	private string image_link = string.Empty;
	/// <summary>
	/// Seconds allowed for the screenshot capture before a post reads it.
	/// </summary>
	private static float screenShotTimeout = 2;
	SocialControllerInterface eventReceiver;
	private int last_time_challenge_points = 0;

	/// <summary>
	/// Finds the scene's instance lazily on first access and marks it to survive scene loads.
	/// </summary>
	public static SocialControllerPro Instance {
		get {
			if(instance == null) {
				instance = FindObjectOfType(typeof(SocialControllerPro)) as SocialControllerPro;
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}

	public void setReceiver(SocialControllerInterface eventReceiver) {
		this.eventReceiver = eventReceiver;
	}
    
	void Awake()
    {
        DontDestroyOnLoad(this);
        postAfterLogin = false;
        postSimpleAfterLogin = false;
    }

	public void setLastTimeChallengePoints(int points) {
		last_time_challenge_points = points;
	}

	public int getLastTimeChallengePoints() {
		return last_time_challenge_points;
	}

	public void postFBScreenShot(string link, string title, string description, string image_url, bool screenshot) {
		social_link = link;
		link_title = title;
		link_desc = description;
		image_link = image_url;

		// The capture starts before the login state is checked, so it can run while login
		// completes.
		if(screenshot) {
			screenShotController.captureScreenShot();
			postSimpleAfterLogin = false;
			postAfterLogin = true;
		}
		else {
			postSimpleAfterLogin = true;
			postAfterLogin = false;
		}

		// Posts immediately when logged in. If the plugin is initialized but logged out, it logs
		// in. Otherwise it initializes the plugin, and OnInit then requests login.
		if(SA_Singleton<SPFacebook>.instance.IsLoggedIn){
			if(screenshot)
				startFBScreenShotPost();
			else
				postFBSimple();
		}else if(SA_Singleton<SPFacebook>.instance.IsInited) {
			if(!SA_Singleton<SPFacebook>.instance.IsLoggedIn) {
				SA_Singleton<SPFacebook>.instance.Login();
			}
		}else{
			facebookInit();
		}
    }

	private void startFBScreenShotPost(){
        StartCoroutine (postFBScreenShotWhithTimeout ());
    }

	public void postTWScreenShot(string link, string title, string description) {
		social_link = link;
		link_title = title;
		link_desc = description;

		screenShotController.captureScreenShot();
		StartCoroutine(postTWScreenShotWhithTimeout());
	}
	
	IEnumerator postTWScreenShotWhithTimeout() {
		// Polls realtimeSinceStartup, which is unscaled, so this wait ends even when
		// Time.timeScale is zero.
		float lastTime = Time.realtimeSinceStartup;

		while(Time.realtimeSinceStartup < lastTime + screenShotTimeout)
			yield return 0;

		Texture2D screenShot = ScreenShotController.Instance.getRecentScreenShot();

		// With a capture, only the title and link go into the text; without one, the description
		// is added as well.
		if(screenShot != null)
			SPShareUtility.TwitterShare(link_title + " " + social_link, screenShot);
		else
			SPShareUtility.TwitterShare(link_title + " " + link_desc + " " + social_link);
	}

	IEnumerator postFBScreenShotWhithTimeout(){
        // WaitForSeconds counts scaled time, so this wait stretches when timeScale is lowered.
        yield return new WaitForSeconds (screenShotTimeout);
		Texture2D screenShot = ScreenShotController.Instance.getRecentScreenShot();
		// A missing screenshot falls back to a plain link post.
		if(screenShot != null){
			SA_Singleton<SPFacebook>.instance.PostImage(link_title + " \n" + social_link, screenShot);
		}else{
			postFBSimple();
		}
    }

    private void postFBSimple(){
		string userID = SA_Singleton<SPFacebook>.instance.UserId;
		AnalyticsController.reportFacebookTry(userID);
		// Posts to the logged-in user's own feed with the stored link, title, description and
		// image URL; the remaining arguments are null.
		SA_Singleton<SPFacebook>.instance.Post(userID, social_link, link_title, link_desc, null, image_link, null, null, null);
    }

    private void facebookInit(){
		SA_Singleton<SPFacebook>.instance.Init();
		SA_Singleton<SPFacebook>.instance.addEventListener ("facebook_inited", OnInit);
		SA_Singleton<SPFacebook>.instance.addEventListener ("authentication_succeeded", OnAuth);
		SA_Singleton<SPFacebook>.instance.addEventListener ("authentication_failed", OnAuthFailed);
		SA_Singleton<SPFacebook>.instance.addEventListener ("user_data_loaded", OnUserDataLoaded);
		SA_Singleton<SPFacebook>.instance.addEventListener ("user_data_failed_to_load", OnUserDataLoadFailed);
		SA_Singleton<SPFacebook>.instance.addEventListener ("friends_data_loaded", OnFriendsDataLoaded);
		SA_Singleton<SPFacebook>.instance.addEventListener ("friends_failed_to_load", OnFriendDataLoadFailed);
		SA_Singleton<SPFacebook>.instance.addEventListener ("post_failed", OnPostFailed);
		SA_Singleton<SPFacebook>.instance.addEventListener ("post_succeeded", OnPost);
		SA_Singleton<SPFacebook>.instance.addEventListener ("game_focus_changed", OnFocusChanged);
    }
    
	void loadFriends() {
		SA_Singleton<SPFacebook>.instance.LoadFrientdsInfo(friends_limit);
	}
    
    public void OnInit(){
		if (!SA_Singleton<SPFacebook>.instance.IsLoggedIn){
			SA_Singleton<SPFacebook>.instance.Login();
		}
    }
    
    /// <summary>
    /// Sends whichever post was queued before login. A login with nothing queued does nothing.
    /// </summary>
    public void OnAuth(){
        if(postAfterLogin){
            postAfterLogin = false;
            startFBScreenShotPost();
        }else if(postSimpleAfterLogin){
            postSimpleAfterLogin = false;
            postFBSimple();
        }
    }
    
    public void OnAuthFailed(){
        postAfterLogin = false;
        postSimpleAfterLogin = false;
        // The receiver is optional; the failure is reported only when one has been set.
        if(eventReceiver != null)
            eventReceiver.authorizationFailed();
    }
    
    
    
    public void OnPost(CEvent cevent){
        postAfterLogin = false;
        postSimpleAfterLogin = false;
		FBResult result = cevent.data as FBResult;
		// Success means the result text does not contain "cancelled". Any text containing it is
		// reported as a cancellation.
		bool succeeded = !result.Text.ToString().Contains("cancelled");
		if(succeeded) {
			if(eventReceiver != null) {
				eventReceiver.postSuccess();
			}
		} else {
			if(eventReceiver != null)
				eventReceiver.postCanceled();
			else
				Debug.LogError("SocialControllerPro, OnPost(), eventReceiver == null");
		}


    }
    
    public void OnPostFailed(){
        postAfterLogin = false;
        postSimpleAfterLogin = false;
        
        if(eventReceiver != null)
            eventReceiver.postFailed();
        else
            Debug.LogError("SocialControllerPro, OnPostFailed(), eventReceiver == null");
    }
    
    public void OnUserDataLoaded(){
    }
    
    public void OnUserDataLoadFailed(){
    }
    
    public void OnFriendsDataLoaded(){
		foreach(FacebookUserInfo _user in SA_Singleton<SPFacebook>.instance.friendsList) {
			
		}
    }
    
    public void OnFriendDataLoadFailed(){
    }
    
    public void OnFocusChanged(){
    }

}
