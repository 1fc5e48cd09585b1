/*
 * Runs the opening tutorial as a series of numbered steps, each showing one HUD control with a
 * localized tip in an animated box over a black background. showNextState displays the step for
 * the current state, and its caller then advances the counter. Each step starts autoSkip, which
 * calls nextState after a delay unless a newer step stops it first. The last step removes the
 * overlay, restores normal time scale and starts the combo interaction. finishComboTutorial then
 * starts the real game and destroys this object. setGameFlowController must be called before any
 * step is shown.
 */
using UnityEngine;
using System.Collections;

public class TutorialSingleton : MonoBehaviour
{
	public PanelAnimationInfo tutorialInfoBoxAnimation;

	public UILabel TutorialText;
	public UISprite BlackBackground;
	public Collider TouchLayer;
    public Renderer clockRenderer;

	public Transform TutorialTipPosition;

	public Interaction comboTutorialinteraction;
    public TipInvoke[] invokesToDisable;
	
	/// <summary>
	/// Because this flag is static, once it is set Instance returns null for the rest of the
	/// session.
	/// </summary>
	private static bool tutorialFinished = false;

	private const float AUTO_SKIP_AFTER = 5f;

	private const int SHOW_JOYSTICK = 1;
	private const int SHOW_JUMP_BUTTON = 2;
	private const int SHOW_SCRATCH_BUTTON = 3;
	private const int SHOW_INTERACTION = 4;
	private const int TIME_CHALLENGE_TUTORIAL = 5;
	private const int TUTORIAL_END = 6;

	/// <summary>
	/// Index of the next step to show: 0 is the intro text, and 1 to 6 match the constants above.
	/// </summary>
	private int currentState = 0;
	
	private GameGUIController guiController;
	private GameflowController gameFlow;
	
	public static TutorialSingleton instance = null;
	public static TutorialSingleton Instance {
		get {
			if(tutorialFinished) {
				return null;	
			}
			
			// Found lazily by GameObject name; it stays null when no such object or component
			// exists.
			if(instance == null) {
				GameObject tutorialObj = GameObject.Find("TutorialSingleton");
				if (tutorialObj != null) {
					TutorialSingleton tutorialScript = tutorialObj.GetComponent<TutorialSingleton>();
					if(tutorialScript != null) {
						instance = tutorialScript;
					}
				}
			}
			return instance;
		}
	}
	
	public void setGameFlowController(GameflowController gameFlow) {
		this.gameFlow = gameFlow;
		this.guiController = gameFlow.guiController;
	}
	
	/// <summary>
	/// For example, with currentState at 2, this hides the box, shows the jump button step and
	/// leaves currentState at 3.
	/// </summary>
	public void nextState() {
		// Antes que todo desactivar la caja animada
		tutorialInfoBoxAnimation.Animate(false, false);

		// Volvemos a activar el fondo negro
		BlackBackground.enabled = true;

		showNextState();
		
		currentState++;
	}
			
	/// <summary>
	/// By the time this resumes, the caller that showed step 0 has already advanced currentState to
	/// 1. So after stopping the pending tip invokes and waiting 0.3 s of real time, it shows the
	/// joystick step and advances to 2.
	/// </summary>
	IEnumerator startTutorial() {
        int i = 0;
        while (i < invokesToDisable.Length)
        {
            invokesToDisable[i].breakInvoke();
            i++;
        }

		float startTime = Time.realtimeSinceStartup;

		// esperar hasta que pase el tiempo maximo de espera
		while(Time.realtimeSinceStartup < startTime + 0.3f) {
			yield return null;
		}
		
		showNextState();
		currentState++;
	}

	void showNextState () {
		// Each step first hides the whole HUD and then reveals only its own control.
		guiController.hideHud();

		// The text set here stays on screen during the joystick step, because that step does not
		// replace it.
		if(currentState == 0) {
			// WORK AROUND PARA QUE SUENE CORRECTAMENTE EL 'TIP'
			SoundManager.PlaySFX("tip");
			TutorialText.text = Localization.Get("tutorial joystick");		
			tutorialInfoBoxAnimation.Animate(true, false);
			StartCoroutine("startTutorial");
			return;
		}

		// Cancels the previous step's auto skip, so a step advanced by hand is not skipped again
		// when the old timer fires.
		StopCoroutine("autoSkip");
		TouchLayer.enabled = true;

		switch(currentState) {
			case SHOW_JOYSTICK:
				// Starting the coroutine by name is what lets the StopCoroutine call above cancel
				// it.
				StartCoroutine("autoSkip", AUTO_SKIP_AFTER);
				
				TutorialTipPosition.localPosition = new Vector3(0,0,0);

				guiController.showJoystick();
				break;
			case SHOW_JUMP_BUTTON:	
				StartCoroutine("autoSkip", AUTO_SKIP_AFTER);

				TutorialTipPosition.localPosition = new Vector3(0,0,0);

				// WORK AROUND PARA QUE SUENE CORRECTAMENTE EL 'TIP'
				SoundManager.PlaySFX("tip");
				TutorialText.text = Localization.Get("tutorial jump button");		

				guiController.showJump();
				break;
			case SHOW_SCRATCH_BUTTON:
				StartCoroutine("autoSkip", AUTO_SKIP_AFTER);

				TutorialTipPosition.localPosition = new Vector3(0,0,0);
				
				// WORK AROUND PARA QUE SUENE CORRECTAMENTE EL 'TIP'
				SoundManager.PlaySFX("tip");

				guiController.showScratch();
				TutorialText.text = Localization.Get("tutorial scratch button");
				break;
			case SHOW_INTERACTION:
				StartCoroutine("autoSkip", AUTO_SKIP_AFTER);

				TutorialTipPosition.localPosition = new Vector3(-60f,0,0);

				// WORK AROUND PARA QUE SUENE CORRECTAMENTE EL 'TIP'
				SoundManager.PlaySFX("tip");

				guiController.showInteraction();
				TutorialText.text = Localization.Get("tutorial interaction");
				break;
			case TIME_CHALLENGE_TUTORIAL:
				// The time challenge step waits 15 seconds before skipping, instead of the usual
				// 5.
				StartCoroutine("autoSkip", 15f);

				TutorialTipPosition.localPosition = new Vector3(-60f,0,0);
				// WORK AROUND PARA QUE SUENE CORRECTAMENTE EL 'TIP'
				SoundManager.PlaySFX("tip");
                clockRenderer.enabled = true;
				TutorialText.text = Localization.Get("tutorial time challenge");
				break;
			// This case returns before the box is animated, so the end step shows no tip.
			case TUTORIAL_END:
				tutorialFinished = true;
                clockRenderer.enabled = false;
				
				BlackBackground.enabled = false;
				TouchLayer.enabled = false;

				Time.timeScale = 1f;

				// Forzamos que se active el tutorial de combos despues del tiempo de tutorial
				comboTutorialinteraction.activateInteraction();
				return;	
		}

		tutorialInfoBoxAnimation.Animate(true, false);
	}
	
	// Cuando pasan x tiempos, autoskip automatico
	IEnumerator autoSkip(float skipAfter) {
		// Uses real time, so the wait elapses even while Time.timeScale is zero.
		float startTime = Time.realtimeSinceStartup;
	
		// esperar hasta que pase el tiempo maximo de espera
		while(Time.realtimeSinceStartup < startTime + skipAfter) {
			yield return null;
		}
		nextState();
	}
	
	/// <summary>
	/// The game only starts here, once the combo part of the tutorial is over.
	/// </summary>
	public void finishComboTutorial() {
		gameFlow.actualGameStart();
		GameObject.Destroy (this.gameObject);
	}


	public void ComboTutorial_1() 
	{
		guiController.showTip(false,true,Localization.Get("Get points by destroying items"),0f,null);
	}

	public void ComboTutorial_2() 
	{
		guiController.showTip(false,true,Localization.Get("Destroy group of objects to perform combo"),0f,null);
	}

	public void ComboTutorial_3() 
	{
		guiController.showTip(false,true,Localization.Get("Break these vases"),0f,null);
	}

    /// <summary>
    /// Destroys the tutorial without starting the game, unlike finishComboTutorial.
    /// </summary>
    public void disableTutorial()
    {
        GameObject.Destroy(this.gameObject);
    }
}
