/*
 * Runs the end-of-level results popup. setRecordData stores the score, the three star thresholds
 * and the awards, and a showPopup variant then starts the countPoints coroutine. That coroutine
 * reveals the background and buttons, then the stars panel, then the gem and gold panels, with
 * real-time waits between them. Scores under 50, or fast mode, go straight to finalizeAnimation;
 * otherwise Update counts points and gold up over TIME_FOR_POINT_COUNTER seconds and drops in each
 * star as its threshold is passed. Star tweens call back shakeFirstStar, shakeSecondStar and
 * shakeThirdStar by name to raise the gem label, and resetAnimations clears all state when the
 * popup hides. All timing uses unscaled or real time, so it keeps running while Time.timeScale is
 * near zero.
 */
using UnityEngine;
using System.Collections;

public class RecordPopup : MonoBehaviour {
	[System.Serializable]
	public class GuiElements {
		public TweenAlpha FirstStarAlpha;
		public TweenScale FirstStarScale;
		public TweenAlpha SecondStarAlpha;
		public TweenScale SecondStarScale;
		public TweenAlpha ThirdStarAlpha;
		public TweenScale ThirdStarScale;
		public UISprite[] previousRecordStars;
		public UISprite GoldSprite;
		public UISprite GemsSprite;
		public UILabel goldValue;
		public UILabel gemsValue;
		public UILabel TotalPoints;
		public UILabel previousRecord;
		public UILabel TitleLabel;
		public AnimationClip shakeClip;
		public PanelAnimationInfo MainMenuAnimation;
		public PanelAnimationInfo RestartAnimation;
		public PanelAnimationInfo ReturnAnimation;
		public PanelAnimationInfo FacebookAnimation;
		public PanelAnimationInfo TwitterAnimation;
		public PanelAnimationInfo CloseAnimation;
		public Transform FacebookPosition;
		public Transform TwitterPosition;
		public PanelAnimationInfo GemAnimation;
		public PanelAnimationInfo GoldAnimation;
		public PanelAnimationInfo BackgroundAnimation;
		public PanelAnimationInfo StarsAnimation;
		public Transform ShareWithFriends;
		public RewardPopup rewardPopup;
		public TweenScale restartButtonPulse;
		public TweenScale resumeButtonPulse;
	}
	const float NO_EVERYPLAY_SHARE_BUTTONS_Y = 200f;
	/// <summary>
	/// Each star tween starts at 100 times its size and shrinks to normal scale.
	/// </summary>
	const float TWEEN_SCALE_FROM = 100f;
	/// <summary>
	/// Length of the count-up in seconds, and the divisor for both per-second rates.
	/// </summary>
	const float TIME_FOR_POINT_COUNTER = 3f;

	public GuiElements elements;
	int points;
	float currentPoints;
	float currentGold;
	int currentGems;
	/// <summary>
	/// Points added per unscaled second while counting: points / 3, so 600 points count at 200 per
	/// second.
	/// </summary>
	float timeStep;
	/// <summary>
	/// Gold added per unscaled second while counting: goldAward / 3.
	/// </summary>
	float goldStep;
	bool pointCounter;
	bool firstStarShown;
	bool secondStarShown;
	bool thirdStarShown;
	int oneStarThreshold;
	int twoStarThreshol;
	int threeStarThreshold;
	int gemAwardFirstStar;
	int gemAwardSecondStar;
	int gemAwardThirdStar;
	int goldAward;
	PanelAnimationInfo recordPopup;
	/// <summary>
	/// Seconds left in the count-up; Update finalizes when it reaches zero.
	/// </summary>
	float timeForPointCounter = TIME_FOR_POINT_COUNTER;
	/// <summary>
	/// When true, countPoints skips every wait and star tweens run in 0.1 s.
	/// </summary>
	bool forceFastshow = false;
	bool everyPlayOn = false;
	/// <summary>
	/// Set by resetAnimations so a running countPoints stops at its next check. countPoints clears
	/// it when it starts.
	/// </summary>
	bool breakCounting;
	bool showRewardPopup;
	bool rewardInGold = true;
	int rewardValue;
	float loopAudioTimmer;
	EveryplayReplayer epReplayer;
	bool everyplayFinished;
	/// <summary>
	/// Guards finalizeAnimation so countPoints does not run it again after forceFastShow has.
	/// </summary>
	bool finalized;

	// Use this for initialization
	void Start () {
		// showPopup(bool, EveryplayReplayer) and forceShowPopup animate this panel, so the
		// component must sit on the same GameObject.
		recordPopup = GetComponent<PanelAnimationInfo>();
	}

	void hide() {
		if(epReplayer != null && everyPlayOn) {
		    epReplayer.hideReplayer();
		}
		showPopup(false);
	}

	// Update is called once per frame
	void Update () {
		if(pointCounter) {
			// The loop sound repeats every 0.32 unscaled seconds for as long as the counter runs.
			loopAudioTimmer += Time.unscaledDeltaTime;
			if(loopAudioTimmer >= 0.32f) {
				loopAudioTimmer = 0f;
				SoundManager.PlaySFX("point_loop", false, 0f, 0.5f, float.MaxValue, Vector3.zero, null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
			}
			elements.TotalPoints.text = ((int) currentPoints).ToString();
			elements.goldValue.text = "+ " + ((int) currentGold);

			// Thresholds are compared with strict "greater than". The showXStar methods return
			// early once shown, so calling them again on later frames is harmless.
			if(currentPoints > oneStarThreshold && !forceFastshow) {
				showFirstStar();
			}

			if(currentPoints > twoStarThreshol && !forceFastshow) {
				showSecondStar();
			}

			if(currentPoints > threeStarThreshold && !forceFastshow) {
				showThirdStar();
			}
			
			timeForPointCounter -= Time.unscaledDeltaTime;
			currentPoints += timeStep * Time.unscaledDeltaTime;
			currentGold += goldStep * Time.unscaledDeltaTime;
			// The counter stops when the countdown ends, and finalizeAnimation then writes the
			// exact points and gold. While time remains, points are clamped so the label never
			// passes the real score; gold is not clamped until finalize.
			if(timeForPointCounter <= 0f || forceFastshow) {
				pointCounter = false;
				finalizeAnimation();
			} else if(currentPoints > points) { //fast forward to the final value
				currentPoints = points;
			}
		}
	}

	/// <summary>
	/// Must run before a showPopup call, because countPoints reads points to choose between
	/// counting and finalizing. goldStep is set here, while timeStep is set only when counting
	/// starts. Example: goldAward 90 gives goldStep 30.
	/// </summary>
	public void setRecordData(int points, int oneStarThreshold, int twoStarThreshol, int threeStarThreshold, int goldAward, int gemAwardFirstStar, int gemAwardSecondStar, int gemAwardThirdStar, int previousRecord, int previousStars, bool isNewRecord, bool showRewardPopup = false, bool rewardInGold = false, int rewardValue = 0) {
		currentGems = 0;
		this.showRewardPopup = showRewardPopup;
		this.rewardInGold = rewardInGold;
		this.rewardValue = rewardValue;
		timeForPointCounter = TIME_FOR_POINT_COUNTER;
		this.points = points;
		this.oneStarThreshold = oneStarThreshold;
		this.twoStarThreshol = twoStarThreshol;
		this.threeStarThreshold = threeStarThreshold;
		goldStep = goldAward / TIME_FOR_POINT_COUNTER;
		this.goldAward = goldAward;
		this.gemAwardFirstStar = gemAwardFirstStar;
		this.gemAwardSecondStar = gemAwardSecondStar;
		this.gemAwardThirdStar = gemAwardThirdStar;

		if(isNewRecord) {
			elements.TitleLabel.text = Localization.Get("new record");
		} else {
			elements.TitleLabel.text = Localization.Get("your score");
		}

		elements.previousRecord.text = Localization.Get("best") + previousRecord;
		// Lights the first previousStars of the three record stars. Values above 3 light all of
		// them and values of 0 or less light none. previousRecordStars needs at least three
		// entries.
		for(int i = 0; i < 3; i++) {
			if(i < previousStars) {
				elements.previousRecordStars[i].alpha = 1f;
			} else {
				elements.previousRecordStars[i].alpha = 0f;
			}
		}
	}

	/// <summary>
	/// The steps are: wait `time` seconds, show background and buttons, wait 0.5 s, show stars,
	/// wait 0.5 s, show gem and gold panels, wait 1 s, then count. Every wait uses
	/// realtimeSinceStartup, and fast mode skips all of them. After each wait, breakCounting ends
	/// the coroutine if the popup was reset in the meantime.
	/// </summary>
	IEnumerator countPoints(int time) {
		breakCounting = false;
		float startTime = Time.realtimeSinceStartup;
		if(!forceFastshow) {
			while(Time.realtimeSinceStartup < startTime + time) {
				yield return null;
			}
		}

		if(breakCounting) {
			yield break;
		}

		elements.BackgroundAnimation.Animate(true);
		showButtons(true);

		if(!forceFastshow) {
			startTime = Time.realtimeSinceStartup;
			while(Time.realtimeSinceStartup < startTime + 0.5f) {
				yield return null;
			}
		}

		if(breakCounting) {
			yield break;
		}

		elements.StarsAnimation.Animate(true);

		if(!forceFastshow) {
			startTime = Time.realtimeSinceStartup;
			while(Time.realtimeSinceStartup < startTime + 0.5f) {
				yield return null;
			}
		}

		if(breakCounting) {
			yield break;
		}

		elements.GemAnimation.Animate(true, forceFastshow);
		elements.GoldAnimation.Animate(true, forceFastshow);

		if(!forceFastshow) {
			startTime = Time.realtimeSinceStartup;
			while(Time.realtimeSinceStartup < startTime + 1f) {
				yield return null;
			}
		}

		if(breakCounting) {
			yield break;
		}
	
		// The finalized check stops a second finalize after forceFastShow has already run it.
		if(points < 50 || forceFastshow) {
			if(!finalized) {
				finalizeAnimation();
			}
		} else {
			pointCounter = true;
			timeStep = points / TIME_FOR_POINT_COUNTER;
			currentPoints = 0f;	
		}
	}

	/// <summary>
	/// Puts the popup in its final state: the exact score, full gold and gem labels, the replayer
	/// started when it is in use, and the optional reward popup shown.
	/// </summary>
	void finalizeAnimation() {
		finalized = true;
		SoundManager.PlaySFX("point_end", false, 0f, float.MaxValue, float.MaxValue, Vector3.zero, null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
		elements.TotalPoints.text = points.ToString();
		if(!everyplayFinished && everyPlayOn && epReplayer != null) {
			everyplayFinished = true; //this is done to fix a bug in Android where the replayer is called twice
			epReplayer.setDefaultFrame(1);
			epReplayer.startStopCoroutine();
			epReplayer.startShowFrameCoroutine();
		}

		// Each earned star is snapped fully visible at normal size, with a 1-to-1 alpha tween and
		// a direct localScale, instead of the fly-in. Stars at or below their threshold are left
		// as they are.
		if(points > oneStarThreshold) {
			elements.FirstStarAlpha.ResetToBeginning();
			elements.FirstStarAlpha.from = 1f;
			elements.FirstStarAlpha.to = 1f;
			elements.FirstStarAlpha.duration = 0.1f;
			elements.FirstStarAlpha.PlayForward();
			
			elements.FirstStarScale.ResetToBeginning();
			elements.FirstStarScale.from = Vector3.one;
			elements.FirstStarScale.to = Vector3.one;
			elements.FirstStarScale.duration = 0.1f;
			elements.FirstStarScale.transform.localScale = Vector3.one;
		}
		
		if(points > twoStarThreshol) {
			elements.SecondStarAlpha.ResetToBeginning();
			elements.SecondStarAlpha.from = 1f;
			elements.SecondStarAlpha.to = 1f;
			elements.SecondStarAlpha.duration = 0.1f;
			elements.SecondStarAlpha.PlayForward();
			
			elements.SecondStarScale.ResetToBeginning();
			elements.SecondStarScale.from = Vector3.one;
			elements.SecondStarScale.to = Vector3.one;
			elements.SecondStarScale.duration = 0.1f;
			elements.SecondStarScale.transform.localScale = Vector3.one;
		}
		
		if(points > threeStarThreshold) {
			elements.ThirdStarAlpha.ResetToBeginning();
			elements.ThirdStarAlpha.from = 1f;
			elements.ThirdStarAlpha.to = 1f;
			elements.ThirdStarAlpha.duration = 0.1f;
			elements.ThirdStarAlpha.PlayForward();
			
			elements.ThirdStarScale.ResetToBeginning();
			elements.ThirdStarScale.from = Vector3.one;
			elements.ThirdStarScale.to = Vector3.one;
			elements.ThirdStarScale.duration = 0.1f;
			elements.ThirdStarScale.transform.localScale = Vector3.one;
		}

		// The gem label is set to the sum of all three star awards.
		currentGems = gemAwardFirstStar + gemAwardSecondStar + gemAwardThirdStar;
		elements.gemsValue.text = "+ " + currentGems;

		currentGold = goldAward;
		elements.goldValue.text = "+ " + currentGold;

		if(showRewardPopup) {
			elements.rewardPopup.showReward(rewardInGold, rewardValue);
		}
	}

	void showButtons(bool show) {
		elements.MainMenuAnimation.Animate(show, forceFastshow);
		elements.RestartAnimation.Animate(show, forceFastshow);
		elements.ReturnAnimation.Animate(show, forceFastshow);
		if(show) {
			if(everyPlayOn) {
				// When the replayer is in use, the share panel is pushed 10000 units out of view;
				// otherwise it sits at its local origin.
				elements.ShareWithFriends.transform.localPosition = Vector3.one * 10000f;
			} else {
				elements.ShareWithFriends.transform.localPosition = Vector3.zero;
			}
		}
		elements.FacebookAnimation.Animate(show, forceFastshow);
		elements.TwitterAnimation.Animate(show, forceFastshow);
		elements.CloseAnimation.Animate(show, forceFastshow);
		
		// After a score above the first threshold the resume button pulses; otherwise the restart
		// button pulses.
		if(points > oneStarThreshold) {
			elements.restartButtonPulse.enabled = false;
			elements.resumeButtonPulse.enabled = true;
		} else {
			elements.restartButtonPulse.enabled = true;
			elements.resumeButtonPulse.enabled = false;
		}
	}

	/// <summary>
	/// Fades the star in over 0.75 s while it shrinks from 100x to 1x over 0.5 s, or both in 0.1 s
	/// in fast mode. When the scale tween ends it calls shakeFirstStar on this GameObject by name,
	/// so that method name must stay in step with the string.
	/// </summary>
	void showFirstStar () {
		if(firstStarShown) {
			return;
		}
		SoundManager.PlaySFX("star_impact", false, 0f, 1f, 1f, Vector3.zero, null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
		firstStarShown = true;
		elements.FirstStarAlpha.ResetToBeginning();
		elements.FirstStarAlpha.from = 0f;
		elements.FirstStarAlpha.to = 1f;
		if(forceFastshow) {
			elements.FirstStarAlpha.duration = 0.1f;
		} else {
			elements.FirstStarAlpha.duration = 0.75f;
		}
		elements.FirstStarAlpha.PlayForward();

		elements.FirstStarScale.ResetToBeginning();
		elements.FirstStarScale.from = Vector3.one * TWEEN_SCALE_FROM;
		elements.FirstStarScale.to = Vector3.one;
		if(forceFastshow) {
			elements.FirstStarScale.duration = 0.1f;
		} else {
			elements.FirstStarScale.duration = 0.5f;
		}
		elements.FirstStarScale.eventReceiver = gameObject;
		elements.FirstStarScale.callWhenFinished = "shakeFirstStar";
		elements.FirstStarScale.PlayForward();
	}

	/// <summary>
	/// Same as showFirstStar for the second star, with shakeSecondStar as the finish callback.
	/// </summary>
	void showSecondStar () {
		if(secondStarShown) {
			return;
		}
		SoundManager.PlaySFX("star_impact", false, 0f, 1f, 1.25f, Vector3.zero, null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
		secondStarShown = true;
		elements.SecondStarAlpha.ResetToBeginning();
		elements.SecondStarAlpha.from = 0f;
		elements.SecondStarAlpha.to = 1f;
		if(forceFastshow) {
			elements.SecondStarAlpha.duration = 0.1f;
		} else {
			elements.SecondStarAlpha.duration = 0.75f;
		}
		elements.SecondStarAlpha.PlayForward();
		
		elements.SecondStarScale.ResetToBeginning();
		elements.SecondStarScale.from = Vector3.one * TWEEN_SCALE_FROM;
		elements.SecondStarScale.to = Vector3.one;
		if(forceFastshow) {
			elements.SecondStarScale.duration = 0.1f;
		} else {
			elements.SecondStarScale.duration = 0.5f;
		}
		elements.SecondStarScale.eventReceiver = gameObject;
		elements.SecondStarScale.callWhenFinished = "shakeSecondStar";
		elements.SecondStarScale.PlayForward();
	}

	/// <summary>
	/// Same as showFirstStar for the third star, with shakeThirdStar as the finish callback.
	/// </summary>
	void showThirdStar () {
		if(thirdStarShown) {
			return;
		}
		SoundManager.PlaySFX("star_impact", false, 0f, 1f, 1.5f, Vector3.zero, null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
		thirdStarShown = true;
		elements.ThirdStarAlpha.ResetToBeginning();
		elements.ThirdStarAlpha.from = 0f;
		elements.ThirdStarAlpha.to = 1f;
		if(forceFastshow) {
			elements.ThirdStarAlpha.duration = 0.1f;
		} else {
			elements.ThirdStarAlpha.duration = 0.75f;
		}
		elements.ThirdStarAlpha.PlayForward();
		
		elements.ThirdStarScale.ResetToBeginning();
		elements.ThirdStarScale.from = Vector3.one * TWEEN_SCALE_FROM;
		elements.ThirdStarScale.to = Vector3.one;
		if(forceFastshow) {
			elements.ThirdStarScale.duration = 0.1f;
		} else {
			elements.ThirdStarScale.duration = 0.5f;
		}
		elements.ThirdStarScale.eventReceiver = gameObject;
		elements.ThirdStarScale.callWhenFinished = "shakeThirdStar";
		elements.ThirdStarScale.PlayForward();
	}

	/// <summary>
	/// Adds an Animation component to the star's parent if it has none, then plays shakeClip under
	/// the name "shake" at double speed. The gem label shows the running total for the stars
	/// reached so far: here the first award. The gem label's parent must already carry an Animation
	/// component.
	/// </summary>
	public void shakeFirstStar() {
		Animation anim = elements.FirstStarScale.transform.parent.gameObject.GetComponent<Animation>();
		if(anim == null) {
			anim = elements.FirstStarScale.transform.parent.gameObject.AddComponent<Animation>();
		}
		
		anim.AddClip(elements.shakeClip, "shake");
		anim["shake"].speed = 2;
		anim.Play("shake");

		currentGems = gemAwardFirstStar;
		elements.gemsValue.text = "+ " + currentGems;
		elements.gemsValue.transform.parent.GetComponent<Animation>().Play();
	}
	
	public void shakeSecondStar() {
		Animation anim = elements.SecondStarScale.transform.parent.gameObject.GetComponent<Animation>();
		if(anim == null) {
			anim = elements.SecondStarScale.transform.parent.gameObject.AddComponent<Animation>();
		}
		
		anim.AddClip(elements.shakeClip, "shake");
		anim["shake"].speed = 2;
		anim.Play("shake");

		// Running total after two stars: the first award plus the second.
		currentGems = gemAwardFirstStar + gemAwardSecondStar;
		elements.gemsValue.text = "+ " + currentGems;
		elements.gemsValue.transform.parent.GetComponent<Animation>().Play();
	}
	
	public void shakeThirdStar() {
		Animation anim = elements.ThirdStarScale.transform.parent.gameObject.GetComponent<Animation>();
		if(anim == null) {
			anim = elements.ThirdStarScale.transform.parent.gameObject.AddComponent<Animation>();
		}
		
		anim.AddClip(elements.shakeClip, "shake");
		anim["shake"].speed = 2;
		anim.Play("shake");

		// Running total after all three stars.
		currentGems = gemAwardFirstStar + gemAwardSecondStar + gemAwardThirdStar;
		elements.gemsValue.text = "+ " + currentGems;
		elements.gemsValue.transform.parent.GetComponent<Animation>().Play();
	}

	/// <summary>
	/// Unlike the other overload, this neither animates the popup panel nor resets forceFastshow,
	/// and it turns replayer use off.
	/// </summary>
	public void showPopup(bool show) {
		if(show) {
			everyPlayOn = false;
			StartCoroutine(countPoints(1));
		} else {
			if(epReplayer != null && everyPlayOn) {
				epReplayer.hideReplayer();
			}
			resetAnimations();
		}
	}

	/// <summary>
	/// Normal entry point. It clears fast mode, stores the replayer, and turns replayer use on only
	/// when EveryplayController.Instance.isRecordingAndReturnThumbnail() returns true.
	/// </summary>
	public void showPopup(bool show, EveryplayReplayer replayer) {
		forceFastshow = false;
		recordPopup.Animate(show);
		if(show) {
			epReplayer = replayer;
			everyPlayOn = EveryplayController.Instance.isRecordingAndReturnThumbnail();
			StartCoroutine(countPoints(1));
		} else {
			StaticHelpers.Log("RecordPopup hides replayer");
			if(epReplayer != null && everyPlayOn) {
				epReplayer.hideReplayer();
			}
			resetAnimations();
		}
	}

	/// <summary>
	/// Same flow, but with forceFastshow set: countPoints skips its waits and finalizes at once,
	/// whatever the score.
	/// </summary>
	public void forceShowPopup(bool show) {
		forceFastshow = true;
		recordPopup.Animate(show);
		if(show) {
			everyPlayOn = everyPlayOn;
			StartCoroutine(countPoints(1));
		} else {
			if(epReplayer != null && everyPlayOn) {
				epReplayer.hideReplayer();
			}
			resetAnimations();
		}
	}

	/// <summary>
	/// Lets the player skip the count; pointCounter is cleared after finalizing so the Update loop
	/// does not finalize again.
	/// </summary>
	public void forceFastShow() {
		// Does nothing once finalized or when already in fast mode. Setting forceFastshow here
		// also makes a running countPoints skip its remaining waits.
		if(!finalized && !forceFastshow) {
			finalizeAnimation();
			pointCounter = false;
			forceFastshow = true;
		}
	}

	/// <summary>
	/// Returns every field and widget to its hidden starting state so the next setRecordData and
	/// show begin clean. Star sprites are zeroed directly rather than by tween.
	/// </summary>
	void resetAnimations() {
		finalized = false;
		everyplayFinished = false;
		forceFastshow = false;
		everyPlayOn = false;
		loopAudioTimmer = 0f;
		breakCounting = true;
		showRewardPopup = false;
		rewardInGold = true;
		rewardValue = 0;
		elements.FirstStarAlpha.GetComponent<UISprite>().alpha = 0f;
		elements.SecondStarAlpha.GetComponent<UISprite>().alpha = 0f;
		elements.ThirdStarAlpha.GetComponent<UISprite>().alpha = 0f;
		points = 0;
		currentPoints = 0f;
		currentGold = 0f;
		currentGems = 0;
		timeStep = 0f;
		goldStep = 0f;
		goldAward = 0;
		gemAwardFirstStar = 0;
		gemAwardSecondStar = 0;
		gemAwardThirdStar = 0;
		firstStarShown = false;
		secondStarShown = false;
		thirdStarShown = false;
		elements.BackgroundAnimation.Animate(false);
		elements.StarsAnimation.Animate(false);
		elements.GemAnimation.Animate(false);
		elements.GoldAnimation.Animate(false);
		showButtons(false);
		elements.TotalPoints.text = string.Empty;
		elements.goldValue.text = string.Empty;
		elements.gemsValue.text = string.Empty;
		timeForPointCounter = 0f;
	}

	/// <summary>
	/// Passes the close request to the reward popup.
	/// </summary>
	public void hideRewardPopup() {
		elements.rewardPopup.closeRewardPanel();
	}
}
