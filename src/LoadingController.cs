/*
 * Drives a loading screen. Start waits 0.25 s, then either shows an ad when ads are enabled
 * outside multiplayer, or starts loading the selected level scene. The ad side calls back through
 * adsFeedBack, adsFeedbackAdmobPressed and adsFeedbackAdmobClosed. As a fallback, Update starts
 * the load once tiemoutTime seconds of real time have passed since Awake, and it feeds async
 * progress to the LoadingBar. With loadAdditive the level loads additively and root is destroyed
 * after the bar's animation reports back; otherwise the scene is replaced outright.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(LoadingBar))]
public class LoadingController : MonoBehaviour {

	private static LoadingController instance;
	public float tiemoutTime=5; //if ads in loading is not pressed
	private float timeoutAdsPressed=21;
	
	//settings
	private bool DEBUG = false; 
	public bool waitForDestroySignal = false;
	public bool loadAdditive = false;
	
	public GameObject root;		
	public AudioListener listener;
	
	
	
	AsyncOperation async; // When assigned, load is in progress.
	public string levelName; 
	
	LoadingBar progress;
	float progressValue = 0;

	bool notificationSend = false;

	bool isLevelLoading = false;


	private int frameCnt = 0;
	private float realT = 0;
	
	private bool coroutineLoadStarted;
	private bool loadingLevel;

	public static LoadingController Instance{
		get{
			return instance;			
		}
	}
	
	void Awake()
	{
		if(instance!=null)
		{
			// Removes the previous controller's object, so Instance always points at the newest
			// one.
			Destroy(instance.gameObject);
		}

		loadingLevel = false;
		coroutineLoadStarted = false;
		// Base time for the timeout in Update; realtimeSinceStartup ignores timeScale, so the
		// timeout still runs while an ad slows the game.
		realT = Time.realtimeSinceStartup;
				
		instance = this;
	}
	void Start () {
		isLevelLoading = false;
		this.Invoke("startDelayed", 0.25f);
	}

	void startDelayed(){		
		progress = (LoadingBar)this.GetComponent(typeof(LoadingBar));
		if(AdvancedAds.getAdsEnabled()&& !GameState.MultiplayerMode)
		{
			AdvancedAds.Instance.showAd();
		}else{
			startLoadingLevel();
		}
	}

	void startLoadingLevel(){
		// Keeps the ad callback and the Update timeout from starting the load twice.
		if(isLevelLoading)
		{
			return;
		}
		Time.timeScale = 1;//restore timescale
		isLevelLoading = true;
		levelName = Levels.Instance.getSelectedLevelScene();
		if(loadAdditive)
		{
			StartCoroutine(LoadALevel(levelName));
		}else{
			Application.LoadLevel(levelName);
		}

		
	}

	public void adsFeedbackAdmobPressed(){
		// Example: if the ad is pressed 3 s after Awake, the load starts at 21 s of real time
		// unless adsFeedBack comes first.
		tiemoutTime = timeoutAdsPressed;//set a very big time, so that the loading doesnt stop during ads
		Time.timeScale = 0.000001f;//slows down the game/stops all scripts, but allows the loading to continue(otherwise loading could take very long)
	}
	public void adsFeedbackAdmobClosed(){
		// Since realT dates from Awake, closing the ad at 10 s already exceeds 1 s, so the next
		// Update starts the load.
		tiemoutTime = 1;
		Time.timeScale = 1;
	}	
	
	public void adsFeedBack(){
		if(!isLevelLoading){
			startLoadingLevel();			
		}
	}
	
	void Update () {
		
		// Measured in real time, so a near-zero timeScale does not stall it.
		if(!isLevelLoading && Time.realtimeSinceStartup-realT>tiemoutTime)
		{//start the coroutine
			if(loadAdditive)
			{
				Time.timeScale = 1;//restore timescale
				if(async!=null && async.isDone)
				{
					Destroy(root);					
				}else if(async==null){
					startLoadingLevel();
				}
			}else{
				if(!isLevelLoading)
				{
					startLoadingLevel();			
				}
			}
		}
		
		if(DEBUG)
		{
			progress.setProgress(progressValue);			
			progressValue+=(Time.deltaTime/5);			
		}
		else if(async!=null)
		{
			// async is set only by the additive coroutine, so progress is shown only in that mode.
			if(!async.isDone)
			{
				progress.setProgress(async.progress);
			}else{
				// Holds the bar at full and keeps root until hideLoading or hideLoadingForce is
				// called; notificationSend makes this run once.
				if(waitForDestroySignal && !notificationSend)
				{
					//set progres as full
					progress.setProgress(1);
					notificationSend = true;
					
					if(listener!=null)
						Destroy(listener);
				}
				else if(loadAdditive && !notificationSend)
				{					
					progress.setProgress(1);
					notificationSend = true;
					// The animation calls notificationFromAnimation on this object, which destroys
					// root.
					progress.animatePanelWithNotify(this.gameObject, "notificationFromAnimation");
					if(listener!=null)
						Destroy(listener);
				}
			}
			
		}			
	}
	
	
	
	
	IEnumerator LoadALevel(string levelName){
					
		if(DEBUG){
			yield return null;
		}else if(loadAdditive){
			async = Application.LoadLevelAdditiveAsync(levelName);
			// Resumes when the additive load finishes, while Update reads its progress in the
			// meantime.
			yield return async;
		}else{
			Application.LoadLevel(levelName);
			yield break;
		}	
	}
	
	public void notificationFromAnimation()
	{
		if(loadAdditive)
		{		
			Destroy(root);
		}
	}
	
	public void hideLoadingForce()
	{
		Destroy(root);
	}
	
	public void hideLoading()
	{
		// Set first so that Update does not start the same animation again.
		notificationSend = true;
		progress.animatePanelWithNotify(this.gameObject, "notificationFromAnimation");
		if(listener!=null)
			Destroy(listener);
	}
}
