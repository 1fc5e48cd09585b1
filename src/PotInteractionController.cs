/*
 * Runs a pot puzzle. Each bottle method points followPoint at its bottle and plays that bottle's
 * animation. The changeSteamColor methods mark a bottle done and tint the steam. When all three
 * bottles are done, the steam stops, the fire starts, the chef tween runs and the Combo on this
 * object completes. putOutFire then shrinks the fire emitters on a repeating timer until one is
 * nearly out, stops the fire and turns both chefs mad.
 */
using UnityEngine;

public class PotInteractionController : MonoBehaviour 
{
    /// <summary>
    /// This is the fraction of maxEnergy removed per tick. With 0.025 s ticks, energy 1.0 takes 460
    /// ticks, about 11.5 s after the 1 s start delay, to fall to 0.1.
    /// </summary>
    private const float EMITTER_ENERGY_DECREASE_RATE = 0.005f;
    private const float EMITTER_INVOKE_REPEAT_RATE = 0.025f;

    private float emitterSizeDecreaseStartTime;

    public ParticleController fireParticle;
    public ParticleController steamParticle;
    public ParticleSystem steamParticleSystem;
    public ParticleEmitter[] fireParticleEmmiter;

    public Transform redBottle;
    public Transform greenBottle;
    public Transform blueBottle;

    public FollowPoint followPoint;

    public Animation redBottleAnimation;
    public Animation greenBottleAnimation;
    public Animation blueBottleAnimation;

    private bool redBottleInteractionCompleted;
    private bool greenBottleInteractionCompleted;
    private bool blueBottleInteractionCompleted;

    public ActivateNpcsAndRigidbodies asianChefTween;
    public ActivateNpcsAndRigidbodies asianChefStateMad;
    public ActivateNpcsAndRigidbodies chefStateMad;
    public ChangeStateParams asianChefParams;

    public AnimationSoundSerialized hitBottleSound;
    public AnimationSoundSerialized crashBottleSound;

    private Combo wholeInteractionCombo;
    
    void Awake()
    {
        // The Combo must sit on the same object, because checkInteractionCompleted calls it
        // without a null check.
        wholeInteractionCombo = GetComponent<Combo>();
    }
	
    private void test()
    {
        redBottleInteractionCompleted = true;
        greenBottleInteractionCompleted = true;
        blueBottleInteractionCompleted = true;

        checkInteractionCompleted();
    }

	public void redBottleInteraction()
    {
        setNewFollowPoint(this.redBottle);
        redBottleAnimation.Play();
    }

    public void greenBottleInteraction()
    {
        setNewFollowPoint(this.greenBottle);
        greenBottleAnimation.Play();
    }

    public void blueBottleInteraction()
    {
        setNewFollowPoint(this.blueBottle);
        blueBottleAnimation.Play();

    }

    public void changeSteamColorRed()
    {
        // This colour is replaced straight away by the blend computed in
        // checkInteractionCompleted.
        steamParticleSystem.startColor = Color.red;
        redBottleInteractionCompleted = true;
        checkInteractionCompleted();            
    }

    public void changeSteamColorGreen()
    {

        steamParticleSystem.startColor = Color.green;
        greenBottleInteractionCompleted = true;
        checkInteractionCompleted();
    

    }

    public void changeSteamColorBlue()
    {

        steamParticleSystem.startColor = Color.blue;
        blueBottleInteractionCompleted = true;
        checkInteractionCompleted();
    }

    /// <summary>
    /// The steam colour is the average of the finished bottles' colours. With red and green done
    /// the RGB is (0.5, 0.5, 0), and with all three it is an even grey of 1/3 each. addedColorsCnt
    /// is at least 1 because every caller sets a flag first.
    /// </summary>
    private void checkInteractionCompleted()
    {
        Color redColor = Color.black;
        Color greenColor = Color.black;
        Color blueColor = Color.black;
        int addedColorsCnt = 0;

        if (redBottleInteractionCompleted)
        {
            redColor = Color.red;
            addedColorsCnt++;
        }

        if (greenBottleInteractionCompleted)
        {
            greenColor = Color.green;
            addedColorsCnt++;
        }
        if (blueBottleInteractionCompleted)
        {
            blueColor = Color.blue;
            addedColorsCnt++;
        }

        steamParticleSystem.startColor = (redColor + greenColor + blueColor)/addedColorsCnt;

        // Once all three flags are set, completion runs on every call, so repeating a bottle
        // repeats the tween and completeCombo.
        if (redBottleInteractionCompleted && greenBottleInteractionCompleted && blueBottleInteractionCompleted)
        {
            steamParticle.stopParticleEffect();
            fireParticle.playParticleEffect();

            asianChefTween.proceedChangeAll();

            wholeInteractionCombo.completeCombo();
        }
    }

    private void setNewFollowPoint(Transform lookAtPoint)
    {
        followPoint.target = lookAtPoint;
    }

    public void putOutFire()
    {
        emitterSizeDecreaseStartTime = Time.timeSinceLevelLoad;
        // Ticks begin after 1 s and repeat every 0.025 s.
        InvokeRepeating("putOutFireInvoke", 1.0f, EMITTER_INVOKE_REPEAT_RATE);
    }

    /// <summary>
    /// Each tick multiplies each emitter's maxEnergy by 0.995. The first emitter to reach 0.1 or
    /// less ends the fire for all emitters, stops the timer and activates the chefs; later emitters
    /// in that tick are not scaled.
    /// </summary>
    private void putOutFireInvoke()
    {
        for (int i = 0; i < fireParticleEmmiter.Length; i++)
        {
            fireParticleEmmiter[i].maxEnergy *= 1 - EMITTER_ENERGY_DECREASE_RATE;

            if (fireParticleEmmiter[i].maxEnergy <= 0.1f)
            {
                fireParticle.stopParticleEffect();
                CancelInvoke("putOutFireInvoke");
                activateMadChefs();
                return;
            }
        }
    }

    /// <summary>
    /// Applies the chef's new state parameters before switching both chefs to their mad state.
    /// </summary>
    private void activateMadChefs()
    {
        asianChefParams.changeStateParams();
        asianChefStateMad.proceedChangeAll();
        chefStateMad.proceedChangeAll();
    }

    public void playSoundHitBottled(Vector3 soundPosition)
    {
        CharacterSounds.playCustomSound(hitBottleSound, soundPosition);
    }

    public void playSoundCrashBottle(Vector3 soundPosition)
    {
        CharacterSounds.playCustomSound(crashBottleSound, soundPosition);
    }
}
