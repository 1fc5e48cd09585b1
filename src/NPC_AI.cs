/*
 * Runs one non-player character as a state machine over the AiState values, using Unity's legacy
 * Animation and AudioSource components and a Rigidbody for motion. changeState is the one place
 * where a state is switched. It cancels every pending Invoke, schedules the periodic checkers and
 * timers that the new state's settings ask for, and copies that state's speed, kinematic flag,
 * raycast switch, animation and audio. Each frame, Update picks a heading for the current state
 * and hands it to Moving, which steers around obstacles with shoulder raycasts and stores a
 * desired velocity. FixedUpdate then writes that velocity into the Rigidbody for walking
 * characters. Start calls changeState only after it has cached components, squared distances and
 * per-state speeds, because changeState reads all of them.
 */
using System;
using UnityEngine;

public class NPC_AI : MonoBehaviour
{
    // General stuff
    public MovementType movementType;
    public AiState state;

    // Public variables
    public float requiredDistanceToChangeTarget = 1f;
    /// <summary>
    /// Squared form of requiredDistanceToChangeTarget, computed once in Start so
    /// checkIfTargetIsNear can compare sqrMagnitude without a square root; for example 1.5 becomes
    /// 2.25. Editing the public distance after Start does not update this value.
    /// </summary>
    private float requiredSqrDistanceToChangeTarget = 1f;
    /// <summary>
    /// Copied into defaultSpeed in Start. After that, changeState overwrites it with the active
    /// state's speed on every switch.
    /// </summary>
    public float speed = 6f;          // the navigation speed
    public float turnSpeed = 4.0f;    // the navigation turning speed
    /// <summary>
    /// Master switch for every animation speed write: changeAnimationSpeed, the speed argument of
    /// playAnimation, and the follow clip speed set in changeFollowPoint.
    /// </summary>
    public bool modifyAnimationSpeed;
    public ChasingStatsSerializable chasingStats;
    public AttackStatsSerializable attackStats;
    public DeadStatsSerializable deadStats;
    public FollowStatsSerializable followStats;
    public FreeroamStatsSerializable freeroamStats;
    public IdleStatsSerializable idleStats;
    public NormalStatsSerializable normalStats;
    public RandomrunStatsSerializable randomrunStats;
    public RunningStatsSerializable runningStats;
    public TweenStatsSerializable tweenStats;
    /// <summary>
    /// Holds the ray geometry, the layer masks and the two enable flags that resetRaycastsEnabled
    /// and setRaycastEnabledByState maintain; Moving only casts rays while RaycastsEnabled is true.
    /// </summary>
    public RaycastDataSerializable raycastData;

    /// <summary>
    /// Reset to the current position by every changeState, so free-roam targets are chosen around
    /// where the current state began rather than where the character spawned.
    /// </summary>
    private Vector3 startPosition;
    /// <summary>
    /// Inspector speeds captured before any state overwrites speed and turnSpeed; they are passed
    /// to each stats block's correctSpeedIfZero.
    /// </summary>
    private float defaultSpeed;
    private float defaultTurnSpeed;
    /// <summary>
    /// Current steering target for FreeRoam, FakeTween, Follow, RandomRun and random Run. It is
    /// written by changeTargetOnSphere, changeRandomDirection, changeRandomRunAwayDirection,
    /// changeFollowPoint and getNextPointOnPath, and flattened by checkIfTargetIsNear for walkers.
    /// </summary>
    public Vector3 goToPosition;
    /// <summary>
    /// Target used for facing, chasing, fleeing and every distance check. Start looks up the object
    /// tagged "Player" when none is assigned, and chaseObject(Transform) or setPlayerObject can
    /// replace it.
    /// </summary>
    public Transform player;
    private bool playerFound;
    public float sight = 10f;
    /// <summary>
    /// sight squared, set in Start and compared against by checkIfShouldChase and checkIfShouldRun;
    /// a sight of 10 gives 100.
    /// </summary>
    private float sqrSight = 100f;
    private Transform myTransform;
    private Rigidbody myRigidbody;
    /// <summary>
    /// Shared hit record written by both raycastObstacles calls in Moving; its normal decides which
    /// way the character slides along an obstacle.
    /// </summary>
    private RaycastHit hit;
    public Collider cargo;
    /// <summary>
    /// Cleared at the top of every Update and set only at the end of Moving, so FixedUpdate pushes
    /// velocity only on frames where a moving state produced one.
    /// </summary>
    private bool correctVelocity;
    /// <summary>
    /// Written by Moving and read by FixedUpdate, which swaps its y for the Rigidbody's current
    /// vertical velocity before applying it.
    /// </summary>
    private Vector3 desiredVelocity = Vector3.zero;
    /// <summary>
    /// Sidestep heading chosen when an obstacle is hit; it is kept across frames while
    /// isAvoidingObstacle stays true.
    /// </summary>
    private Vector3 desiredDirection = Vector3.forward;
    private bool isAvoidingObstacle;
    /// <summary>
    /// Which ray last reported an obstacle: -1 for shoulder1, 1 for shoulder2, 0 for the middle
    /// ray. Moving uses it to pick the order of the cross product, and so the side it turns to.
    /// </summary>
    private int lastHitShoulder;
    private float timeRaycastsUnlock = -1f;
    public float timeForUnstuck = 2f;
    private float maxTimeOneGoTo = 20f;
    private float lastGoToChangeTime = 10f;
    /// <summary>
    /// Audio settings of the state last entered; playCurrentStateAudio and playAudioRecursively
    /// play from it.
    /// </summary>
    private StateAudio currentAudio;
    private NpcStateAnimation currentAnimations;
    public AudioSource audioSource;
    private bool isUnstucking = false;
    // AnimationHandling
    public Animation animation_;
    private Animation cachedAnimation;

    /// <summary>
    /// Caches the transform and rigidbody accessors for per-frame use. It runs before Start, so
    /// animation_ is already resolved when Start copies it.
    /// </summary>
    private void Awake()
    {
        // Caching variables
        myTransform = transform;
        myRigidbody = rigidbody;
        if (animation_ == null)
        {
            animation_ = animation;
        }
    }

    private void Start()
    {
        cachedAnimation = animation_;
        // Raycast flags are set from the quality level first, so setRaycastEnabledByState in the
        // initial changeState below can respect the quality ceiling.
        resetRaycastsEnabled();
        if (player == null)
        {
            GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
            if (playerObject != null)
            {
                player = playerObject.transform;
            }
        }

        // Squaring here lets distance checks skip square roots; a required distance of 2 gives 4.
        requiredSqrDistanceToChangeTarget = requiredDistanceToChangeTarget * requiredDistanceToChangeTarget;
        defaultSpeed = speed;
        defaultTurnSpeed = turnSpeed;

        // Must come after defaultSpeed and defaultTurnSpeed are captured, because each stats block
        // receives them as fallbacks.
        setCharacterAndAnimationSpeeds();

        startPosition = myTransform.position;

        playerFound = false;

        sqrSight = sight * sight;

        // Squares read by checkIfShouldStop and checkIfShouldChangeToRandom; a maxDistance of 20
        // becomes 400.
        idleStats.SqrMaxDistance = idleStats.maxDistance * idleStats.maxDistance;
        randomrunStats.SqrRandomRunDistance = randomrunStats.randomRunDistance * randomrunStats.randomRunDistance;

        // Gives the moving states a defined target, the spot where the character stands, before
        // any of them picks one.
        goToPosition = myTransform.position;
        if (audioSource == null)
        {
            // changeState reassigns audioSource from this object's own AudioSource component on
            // every switch, so this fallback only matters until the first changeState.
            audioSource = audio;
        }
        // The state set in the inspector becomes the starting state. This call runs last because
        // it reads the speeds, squared distances and player prepared above.
        changeState(state);
    }

    public static string getCappedID()
    {
        return "AI";
    }

    /// <summary>
    /// Only replaces the target. A Follow state already running keeps followStats.followObject,
    /// because that field is filled from player only while it is null.
    /// </summary>
    public void setPlayerObject(Transform playerNew)
    {
        player = playerNew;
    }

    /// <summary>
    /// First hands the default speeds to each stats block's correctSpeedIfZero, then sets each
    /// state's main clip speed. Normal, Idle and Attack pass their raw speed as the clip speed,
    /// while the others pass getAnimationRelativeSpeed. None of this changes anything unless
    /// modifyAnimationSpeed is on.
    /// </summary>
    private void setCharacterAndAnimationSpeeds()
    {
        chasingStats.correctSpeedIfZero(defaultSpeed, defaultTurnSpeed);
        runningStats.correctSpeedIfZero(defaultSpeed, defaultTurnSpeed);
        randomrunStats.correctSpeedIfZero(defaultSpeed, defaultTurnSpeed);
        freeroamStats.correctSpeedIfZero(defaultSpeed, defaultTurnSpeed);
        normalStats.correctSpeedIfZero(defaultSpeed, defaultTurnSpeed);
        idleStats.correctSpeedIfZero(defaultSpeed, defaultTurnSpeed);
        tweenStats.correctSpeedIfZero(defaultSpeed, defaultTurnSpeed);
        deadStats.correctSpeedIfZero(defaultSpeed, defaultTurnSpeed);
        attackStats.correctSpeedIfZero(defaultSpeed, defaultTurnSpeed);
        followStats.correctSpeedIfZero(defaultSpeed, defaultTurnSpeed);

        changeAnimationSpeed(chasingStats.animationData.STATE_ANIMATION_NAME, chasingStats.getAnimationRelativeSpeed());
        changeAnimationSpeed(runningStats.animationData.STATE_ANIMATION_NAME, runningStats.getAnimationRelativeSpeed());
        changeAnimationSpeed(randomrunStats.animationData.STATE_ANIMATION_NAME, randomrunStats.getAnimationRelativeSpeed());
        changeAnimationSpeed(freeroamStats.animationData.STATE_ANIMATION_NAME, freeroamStats.getAnimationRelativeSpeed());
        changeAnimationSpeed(normalStats.animationData.STATE_ANIMATION_NAME, normalStats.speed);
        changeAnimationSpeed(idleStats.animationData.STATE_ANIMATION_NAME, idleStats.speed);
        changeAnimationSpeed(tweenStats.animationData.STATE_ANIMATION_NAME, tweenStats.getAnimationRelativeSpeed());
        changeAnimationSpeed(deadStats.animationData.STATE_ANIMATION_NAME, deadStats.getAnimationRelativeSpeed());
        changeAnimationSpeed(attackStats.animationData.STATE_ANIMATION_NAME, attackStats.speed);
        changeAnimationSpeed(followStats.animationData.STATE_ANIMATION_NAME, followStats.getAnimationRelativeSpeed());
    }

    private void resetRaycastsEnabled()
    {
        // Compares the quality level index with the configured minimum; with a minimum of 3, level
        // 2 disables raycasts and level 3 enables them.
        int qualityLevel = QualitySettings.GetQualityLevel();
        if (qualityLevel >= raycastData.minimumQualityToRaycast)
        {
            raycastData.RaycastsEnabled = true;
            // RaycastEnabledByQuality is the ceiling that setRaycastEnabledByState later respects
            // on every state change.
            raycastData.RaycastEnabledByQuality = true;
        }
        else
        {
            raycastData.RaycastsEnabled = false;
            raycastData.RaycastEnabledByQuality = false;
        }

    }

    private void setRaycastEnabledByState(bool areEnabled)
    {
        // A state can only switch raycasts on if quality allowed them. For example, quality off
        // with state on leaves them off, and quality on with state off turns them off.
        if (areEnabled && raycastData.RaycastEnabledByQuality)
        {
            raycastData.RaycastsEnabled = true;
        }
        else
        {
            raycastData.RaycastsEnabled = false;
        }
    }

    /// <summary>
    /// Both changeState and Update have one branch for each of these values.
    /// </summary>
    public enum AiState
    {
        Normal,
        Follow,
        Run,
        RandomRun,
        Chase,
        FakeTween,
        FreeRoam,
        Idle,
        Dead,
        Attack
    }


    /// <summary>
    /// Only Walking and Flying are tested in this code. For the other values the target pickers
    /// leave goToPosition unchanged and FixedUpdate applies no velocity, though Moving still
    /// rotates the character.
    /// </summary>
    public enum MovementType
    {
        Walking,
        Swimmyng,
        Flying,
        Static,
        Rotating
    }

    /************************
      * 		STATES CORE
      ************************/

    public void changeState(AiState newState)
    {
        // Every entry into a state re-anchors startPosition here, before the per-state setup below
        // picks roaming targets around it.
        startPosition = myTransform.position;
        audioSource = audio;
        // Stops every Invoke and InvokeRepeating on this component: checkers, audio loops, attack
        // repeats, follow refreshes and random-direction timers. Without it, repeats from earlier
        // states would stack up, so the new state reschedules whatever it needs below.
        CancelInvoke();
        // Clears any sidestep in progress, so the new state does not carry on turning away from an
        // obstacle seen earlier.
        isAvoidingObstacle = false;
        // For states other than Run, Chase and RandomRun, toggleChase(false) cancels invokes a
        // second time. This happens before the scheduling below, so nothing the new state needs is
        // lost.
        if (newState != AiState.Run && newState != AiState.Chase && newState != AiState.RandomRun)
        {
            toggleRun(false, false);
            toggleChase(false);
        }
        // The run check wins: if one state is listed for both the run and chase checks, only
        // checkIfShouldRun is scheduled. Its first call comes after one checkFrequency interval.
        if (runningStats.runningAwayCheckEnabled && runningStats.statesWhereCheck.Contains(newState))
        {
            InvokeRepeating("checkIfShouldRun", runningStats.checkFrequency, runningStats.checkFrequency);
        }
        else if (chasingStats.chasingCheckEnabled && chasingStats.statesWhereCheck.Contains(newState))
        {
            InvokeRepeating("checkIfShouldChase", chasingStats.checkFrequency, chasingStats.checkFrequency);
        }
        if (idleStats.stopCheckEnabled && idleStats.statesWhereCheck.Contains(newState))
        {
            // The first stop check runs after a random delay between 0 and 1 second, then every
            // checkFrequency seconds.
            InvokeRepeating("checkIfShouldStop", UnityEngine.Random.value, idleStats.checkFrequency);
        }
        if (randomrunStats.checkRandomrun && randomrunStats.statesWhereCheck.Contains(newState))
        {
            InvokeRepeating("checkIfShouldChangeToRandom", randomrunStats.checkFrequency, randomrunStats.checkFrequency);
        }
        // Assigned before the switch because helpers called from the cases branch on state;
        // changeTargetOnSphere needs FreeRoam and changeRandomDirection needs RandomRun, or they
        // pick nothing.
        state = newState;


        switch (newState)
        {

            case AiState.Normal:
                currentAnimations = normalStats.animationData;
                currentAudio = normalStats.audio;

                if (normalStats.useAlternateAnimation)
                {
                    // Normal and Idle crossfade to their clip without changing its speed, since
                    // the modifySpeed argument is false.
                    playAnimation(normalStats.animationData.ALT_ANIMATION_NAME, 1f, false, true);
                }
                else
                {
                    playAnimation(normalStats.animationData.STATE_ANIMATION_NAME, 1f, false, true);
                }
                speed = normalStats.speed;
                turnSpeed = normalStats.speed;
                myRigidbody.isKinematic = normalStats.isKinematicDefault;
                setRaycastEnabledByState(normalStats.raycastEnabled);
                break;
            case AiState.Idle:
                currentAnimations = idleStats.animationData;
                currentAudio = idleStats.audio;

                speed = idleStats.speed;
                turnSpeed = idleStats.speed;
                if (idleStats.useAlternateAnimation)
                {
                    playAnimation(idleStats.animationData.ALT_ANIMATION_NAME, 1f, false, true);
                }
                else
                {
                    playAnimation(idleStats.animationData.STATE_ANIMATION_NAME, 1f, false, true);
                }
                myRigidbody.isKinematic = idleStats.isKinematicDefault;
                setRaycastEnabledByState(idleStats.raycastEnabled);

                break;
            case AiState.FreeRoam:
                currentAnimations = freeroamStats.animationData;
                currentAudio = freeroamStats.audio;

                speed = freeroamStats.speed;
                turnSpeed = freeroamStats.speed;
                playAnimation(freeroamStats.animationData.STATE_ANIMATION_NAME, freeroamStats.getAnimationRelativeSpeed(), true, true);
                // Picks the first roaming target right away instead of waiting for Update to find
                // the character near its old target.
                changeTargetOnSphere();
                myRigidbody.isKinematic = freeroamStats.isKinematicDefault;
                setRaycastEnabledByState(freeroamStats.raycastEnabled);
                break;
            case AiState.Chase:
                currentAnimations = chasingStats.animationData;
                currentAudio = chasingStats.audio;

                speed = chasingStats.speed;
                turnSpeed = chasingStats.speed;
                // toggleChase(true) releases the cargo and crossfades the chase clip, but it
                // returns early when chasingEnabled is false. The state is still Chase in that
                // case.
                toggleChase(true);
                myRigidbody.isKinematic = chasingStats.isKinematicDefault;
                setRaycastEnabledByState(chasingStats.raycastEnabled);
                break;

            case AiState.FakeTween:
                currentAnimations = tweenStats.animationData;
                currentAudio = tweenStats.audio;

                speed = tweenStats.speed;
                turnSpeed = tweenStats.turnSpeed;
                myRigidbody.isKinematic = tweenStats.isKinematicDefault;
                setRaycastEnabledByState(tweenStats.raycastEnabled);
                if (tweenStats.fakePath != null)
                {
                    // The tween starts from the path point nearest to the character, and
                    // goToPosition is set to it.
                    tweenStats.FakePathPoint = tweenStats.fakePath.getNearestPoint(myTransform.position);
                    goToPosition = tweenStats.fakePath.getPoint(tweenStats.FakePathPoint);
                    playAnimation(tweenStats.animationData.STATE_ANIMATION_NAME, tweenStats.getAnimationRelativeSpeed(), true, true);
                }
                else
                {
                    // Without a path, the character falls back to Idle. The return stops this
                    // outer call from running the audio block a second time with Idle's audio.
                    changeState(AiState.Idle);
                    return;
                }
                break;
            case AiState.Attack:
                currentAudio = attackStats.audio;
                currentAnimations = attackStats.animationData;

                speed = attackStats.speed;
                turnSpeed = attackStats.speed;
                myRigidbody.isKinematic = attackStats.isKinematicDefault;

                playAnimation(attackStats.animationData.STATE_ANIMATION_NAME, attackStats.getAnimationRelativeSpeed(), false, true);
                setRaycastEnabledByState(attackStats.raycastEnabled);
                // When time-limited, endAttackAfterTime switches to stateToChangeAfterTime after
                // attackMaxTime seconds; leaving the state earlier cancels it through
                // CancelInvoke.
                if (attackStats.isAttackTimeLimited)
                {
                    Invoke("endAttackAfterTime", attackStats.attackMaxTime);
                }
                // One attack happens immediately; the optional repeat then fires every
                // timeBetweenAttacks seconds until the next state change.
                attack();
                if (attackStats.performAttackRecursively)
                {
                    InvokeRepeating("attack", attackStats.timeBetweenAttacks, attackStats.timeBetweenAttacks);
                }
                break;
            case AiState.Follow:
                // With no follow object, the player becomes the follow object. With neither, the
                // character falls back to Idle and returns before any follow setup.
                if (followStats.followObject == null)
                {
                    if (player != null)
                    {
                        followStats.followObject = player;
                    }
                    else
                    {
                        changeState(AiState.Idle);
                        return;
                    }
                }
                currentAnimations = followStats.animationData;
                currentAudio = followStats.audio;

                speed = followStats.speed;
                turnSpeed = followStats.speed;

                myRigidbody.isKinematic = followStats.isKinematicDefault;
                playAnimation(followStats.animationData.STATE_ANIMATION_NAME, followStats.getAnimationRelativeSpeed(), true, true);
                // The target and TempFollowSpeed are computed immediately, then refreshed every
                // constantFollowFrequency seconds.
                changeFollowPoint();
                InvokeRepeating("changeFollowPoint", followStats.constantFollowFrequency, followStats.constantFollowFrequency);
                setRaycastEnabledByState(followStats.raycastEnabled);
                break;
            case AiState.Run:
                currentAnimations = runningStats.animationData;
                currentAudio = runningStats.audio;

                speed = runningStats.speed;
                turnSpeed = runningStats.speed;
                myRigidbody.isKinematic = runningStats.isKinematicDefault;

                // When runningAwayEnabled is true, toggleRun cancels all invokes, including any
                // checkers scheduled above for Run. It then starts the run-away re-target loop if
                // isRunRandom is set; the audio below is scheduled afterwards and survives.
                toggleRun(true, false);
                setRaycastEnabledByState(runningStats.raycastEnabled);
                break;
            case AiState.RandomRun:
                currentAnimations = randomrunStats.animationData;
                currentAudio = randomrunStats.audio;

                speed = randomrunStats.speed;
                turnSpeed = randomrunStats.speed;
                // Played with crossFade false, so the clip starts abruptly. changeRandomDirection
                // then picks a target and reschedules itself, because state is already RandomRun.
                playAnimation(randomrunStats.animationData.STATE_ANIMATION_NAME, randomrunStats.getAnimationRelativeSpeed(), true, false);
                changeRandomDirection();

                myRigidbody.isKinematic = randomrunStats.isKinematicDefault;
                setRaycastEnabledByState(randomrunStats.raycastEnabled);
                break;
            // Dead plays no clip here, and Update has nothing to do in Dead, so the character
            // stops steering.
            case AiState.Dead:
                currentAnimations = deadStats.animationData;
                currentAudio = deadStats.audio;

                speed = deadStats.speed;
                turnSpeed = deadStats.speed;
                setRaycastEnabledByState(deadStats.raycastEnabled);
                myRigidbody.isKinematic = deadStats.isKinematicDefault;
                // The cargo collider is switched on, given a Rigidbody if it has none, and
                // unparented so it stays behind on its own.
                if (cargo != null)
                {
                    cargo.enabled = true;
                    if (cargo.gameObject.GetComponent<Rigidbody>() == null)
                    {

                        cargo.gameObject.AddComponent<Rigidbody>();
                    }
                    cargo.transform.parent = null;
                }
                break;
        }
        // Three audio modes: play once, repeat at a fixed interval starting now, or loop at random
        // intervals through playAudioRecursively. Each loop lasts until the next changeState
        // cancels it.
        if (currentAudio.playAudio)
        {
            if (currentAudio.playRepeatedly)
            {
                if (currentAudio.playInRandomFrequency)
                {
                    playAudioRecursively();
                }
                else
                {
                    InvokeRepeating("playCurrentStateAudio", 0, currentAudio.defaultFrequency);
                }
            }
            else
            {
                playCurrentStateAudio();
            }
        }
    }

    public void playCurrentStateAudio()
    {
        // With an AudioSource the clip plays through it; otherwise the position overload of
        // playStateAudio is used with the character's current position.
        if (audioSource != null)
        {
            currentAudio.playStateAudio(audioSource);
        }
        else
        {
            currentAudio.playStateAudio(myTransform.position);
        }
    }

    public void playAudioRecursively()
    {
        playCurrentStateAudio();
        float newDelta = currentAudio.defaultFrequency;
        if (currentAudio.playInRandomFrequency)
        {
            // Picks a delay between minFrequency and maxFrequency; with 2 and 5 and a random value
            // of 0.4, the delay is 0.4*3+2 = 3.2 seconds.
            newDelta = (UnityEngine.Random.value * (currentAudio.maxFrequency - currentAudio.minFrequency) + currentAudio.minFrequency);
        }
        // Reschedules itself indefinitely; only CancelInvoke, run by every changeState, ends the
        // loop.
        Invoke("playAudioRecursively", newDelta);
    }

    public void attack()
    {
        if (attackStats.attackReceiver != null)
        {
            // Send does nothing when the function name is empty, and passes this gameObject as the
            // message argument.
            Send(attackStats.attackReceiver, attackStats.attackFunctionName);

        }
        if (attackStats.shoudPlayAlternateAnimationOnAttack)
        {
            playAnimation(attackStats.animationData.ALT_ANIMATION_NAME, 1f, false, true, 0.1f);
            // The alternate clip is crossfaded over 0.1 s and the main clip returns after the
            // clip's length. If the alternate clip is missing, getAnimationLength gives 0 and the
            // return is scheduled with zero delay.
            Invoke("backToBasicAnimation", getAnimationLength(attackStats.animationData.ALT_ANIMATION_NAME));
        }
    }

    public void backToBasicAnimation()
    {
        playAnimation(attackStats.animationData.STATE_ANIMATION_NAME, 1f, false, true,0.1f);
    }

    /************************
      *		STATES MOVEMENT
      ************************/

    private void Update()
    {
        // Branches that call Moving set this back to true; Normal, Idle, Dead and Attack leave it
        // false, so FixedUpdate does not push velocity in them.
        correctVelocity = false;
        switch (state)
        {
            case AiState.Normal:
                if (normalStats.isFacingPlayer)
                {
                    facePlayer(true);
                }
                break;
            case AiState.Dead:
                break;
            case AiState.Idle:
                if (idleStats.isFacingPlayer)
                {
                    facePlayer(true);
                }
                break;
            case AiState.FreeRoam:
                // A new target is picked on arrival only when roaming is sphere-limited. Unlimited
                // walking roam is re-targeted by the timed Invoke inside changeTargetOnSphere
                // instead.
                if ((freeroamStats.isFreeRoamSphereLimited && checkIfTargetIsNear()))
                {
                    changeTargetOnSphere();
                }
                Moving((goToPosition - myTransform.position).normalized, speed);
                break;
            case AiState.Chase:
                // With isCatchOnCollision set, catching is left to OnCollisionEnter; otherwise the
                // character catches by distance. Chase moves at chasingStats.speed, not the speed
                // field.
                if (!chasingStats.isCatchOnCollision && checkIfChaseTargetIsNear())
                {
                    catchTarget();
                }
                else
                {
                    Moving((player.position - myTransform.position).normalized, chasingStats.speed);
                }
                break;
            case AiState.Attack:
                if (attackStats.shouldFaceWhenAttacking)
                {
                    faceTarget();
                }
                break;
            case AiState.FakeTween:
                // When close enough to the current path point, the next point becomes the target.
                if (checkIfTargetIsNear())
                {
                    getNextPointOnPath();
                }
                Moving((goToPosition - myTransform.position).normalized, tweenStats.speed);
                break;
            case AiState.Follow:

                // Moves at the speed changeFollowPoint derived, so the character reaches each
                // follow point about when the next one is chosen.
                Moving((goToPosition - myTransform.position).normalized, followStats.TempFollowSpeed);
                break;
            case AiState.Run:
                if (player == null)
                {
                    // With no player, Update returns before Moving, so correctVelocity stays false
                    // and FixedUpdate applies nothing.
                    return;
                }

                // Random fleeing heads for the point picked by changeRandomRunAwayDirection;
                // otherwise the character runs straight along the line from the player through
                // itself.
                if (runningStats.isRunRandom)
                {
                    Moving((goToPosition - myTransform.position).normalized, runningStats.speed);
                }
                else
                {
                    Moving((myTransform.position - player.position).normalized, runningStats.speed);
                }
                break;
            case AiState.RandomRun:
                Moving((goToPosition - myTransform.position).normalized, randomrunStats.speed);
                break;
        }
    }

    public void faceTarget()
    {
        // Turns instantly to the player, with no smoothing. Walkers keep the direction horizontal
        // so they do not tilt.
        Vector3 direction = (player.position - myTransform.position);

        if (movementType == MovementType.Walking)
        {
            // keep the direction strictly horizontal
            direction.y = 0;
        }

        myTransform.forward = direction;
    }

    private void getNextPointOnPath()
    {
        // Advances to the index the path returns as next and aims at that point's position.
        tweenStats.FakePathPoint = tweenStats.fakePath.getNextPoint(tweenStats.FakePathPoint);
        goToPosition = tweenStats.fakePath.getPoint(tweenStats.FakePathPoint);
    }

    private void FixedUpdate()
    {
        // Kinematic bodies are moved only by rotation here, and frames without Moving keep the
        // Rigidbody's own velocity.
        if (myRigidbody.isKinematic || !correctVelocity)
        {
            return;
        }

        if (movementType == MovementType.Walking)
        {
            // Keeps the current vertical velocity so gravity and falling still apply. For example,
            // desired (3,0,4) with a body y velocity of -2 gives (3,-2,4).
            desiredVelocity.y = myRigidbody.velocity.y;
            myRigidbody.velocity = desiredVelocity;
        }
    }

    public bool raycastObstacles(Vector3 dir, out RaycastHit hitInfo, bool useMiddleRay)
    {
        // dir only decides the sideways offset of the two shoulder origins; all three rays are
        // cast along the current forward vector, raised by enemyHeight.
        Vector3 dirShoulder = Vector3.Cross(dir, myTransform.up);
        Vector3 shoulder1 = myTransform.position - dirShoulder * raycastData.shoulderMultiplier + myTransform.up * raycastData.enemyHeight;
        Vector3 shoulder2 = myTransform.position + dirShoulder * raycastData.shoulderMultiplier + myTransform.up * raycastData.enemyHeight;
        Vector3 rayMiddle = (shoulder1 + shoulder2) / 2;

        // Rays are tried in order in an else-if chain: first shoulder, then second, then the
        // middle ray if asked for. A later ray is cast only when the earlier ones hit nothing.
        if (Physics.Raycast(shoulder1, myTransform.forward, out hitInfo, raycastData.rayDistance, raycastData.navigationMask))
        {
            Debug.DrawLine(shoulder1, hit.point, Color.red);
            // Layer bit test: layer 8 gives 1<<8 = 256. If navigationDisabledMask contains that
            // bit the hit is ignored, and false is returned without trying the remaining rays.
            if (((1 << hitInfo.collider.gameObject.layer) & raycastData.navigationDisabledMask.value) == 0)
            {
                lastHitShoulder = -1;
                return true;
            }
        }
        else if (Physics.Raycast(shoulder2, myTransform.forward, out hitInfo, raycastData.rayDistance, raycastData.navigationMask))
        {
            Debug.DrawLine(shoulder2, hit.point, Color.red);

            if (((1 << hitInfo.collider.gameObject.layer) & raycastData.navigationDisabledMask.value) == 0)
            {
                lastHitShoulder = 1;
                return true;
            }
        }
        else if (useMiddleRay && Physics.Raycast(rayMiddle, myTransform.forward, out hitInfo, raycastData.rayDistance, raycastData.navigationMask))
        {
            Debug.DrawLine(shoulder2, hit.point, Color.blue);

            if (((1 << hitInfo.collider.gameObject.layer) & raycastData.navigationDisabledMask.value) == 0)
            {
                lastHitShoulder = 0;
                return true;
            }
        }
        else
        {
            Debug.DrawRay(shoulder1, myTransform.forward * raycastData.rayDistance, Color.yellow);
            Debug.DrawRay(shoulder2, myTransform.forward * raycastData.rayDistance, Color.yellow);
            if (useMiddleRay)
            {
                Debug.DrawRay(rayMiddle, myTransform.forward * raycastData.rayDistance, Color.yellow);
            }
            return false;
        }

        return false;
    }

    //########################
    // rotation and movemente
    //#########################
    private void Moving(Vector3 lookDirection, float desiredSpeed)
    {
        // defines the direction to 0 on the y axis
        lookDirection.y = 0;

        // rotates the enemy
        Vector3 newForward = Vector3.Slerp(myTransform.forward, lookDirection, turnSpeed * Time.deltaTime);
        bool isRayDirection = true;

        // check if the obstacle avoidance is in progress
        // this will ensure that the rotation only ocours on one axis, preventing
        // the character from diving into the ground or up to the sky
        if (isAvoidingObstacle)
        {
            // calculates the angle between the forward vector and
            // the direction generated by the raycast function

            float angle = Vector3.Angle(myTransform.forward, desiredDirection);

            // normalize the angle, and make the delta time the new
            // lerping factor to prevent the enemy from overshooting
            // the rotation and shaking

            if (angle < turnSpeed * Time.deltaTime)
            {
                // Vector3.Angle is in degrees; with turnSpeed 4 and deltaTime 0.02, an angle under
                // 0.08 snaps straight to the sidestep heading and ends the avoidance.
                newForward = desiredDirection;
                isRayDirection = true;
                isAvoidingObstacle = false;
            }
            else
            {
                isRayDirection = false;
                // The fraction shrinks as the angle grows, giving a fixed turn rate of about
                // turnSpeed radians per second. With dt 0.02, turnSpeed 4 and a 90 degree angle,
                // 0.02*4*57.3/90 ≈ 0.051 of the remaining arc, about 4.6 degrees this frame.
                newForward = Vector3.Slerp(myTransform.forward, desiredDirection, Time.deltaTime * turnSpeed * Mathf.Rad2Deg / angle);
            }
        }
        else if (raycastData.RaycastsEnabled && raycastObstacles(newForward, out hit, raycastData.shouldUseMiddleRay))
        {

            // check if the enemy is heading towards a wall or obstacle
            // if so, the enemy should rotate in an axis in which it is not
            // heading towards an obstacle, in the X or Z axis
            if (raycastObstacles(myTransform.forward, out hit, raycastData.shouldUseMiddleRay))
            {
                // The second cast checks the current facing. While blocked, the character holds
                // its heading this frame rather than turning into the obstacle.
                isRayDirection = false;
                newForward = myTransform.forward;

                if (lastHitShoulder == -1)
                {
                    // The two cross-product orders give opposite directions along the obstacle's
                    // surface. For a normal of (0,0,-1) and an up of (0,1,0), Cross(up, normal) is
                    // (-1,0,0) and the other order is (1,0,0), so the shoulder that hit picks the
                    // side.
                    lookDirection = Vector3.Cross(myTransform.up, hit.normal);
                }
                else
                {
                    lookDirection = Vector3.Cross(hit.normal, myTransform.up);
                }
                Debug.DrawLine(myTransform.position, myTransform.position + lookDirection * 5, Color.red);



                isAvoidingObstacle = true;
                desiredDirection = lookDirection;
                float angle = Vector3.Angle(myTransform.forward, desiredDirection);
                if (angle < turnSpeed * Time.deltaTime)
                {
                    newForward = desiredDirection;
                    isRayDirection = true;
                    isAvoidingObstacle = false;
                }
                else
                {
                    // The first avoidance frame uses a fraction that grows with the angle: with dt
                    // 0.02, turnSpeed 4 and 90 degrees, 0.02*4*90/360 = 0.02. Later frames use the
                    // rate-based fraction above.
                    newForward = Vector3.Slerp(myTransform.forward, desiredDirection, Time.deltaTime * turnSpeed * angle / (2 * 180));
                }
            }
        }
        // Dropping y keeps LookRotation upright, so the body never pitches; this applies to Flying
        // characters too.
        newForward.y = 0;
        Quaternion newRotation = Quaternion.LookRotation(newForward);
        myTransform.rotation = newRotation;

        // Velocity follows the new facing, not lookDirection, so the character moves where it
        // points while it is still turning.
        desiredVelocity = myTransform.forward * desiredSpeed;
        // check the enemy state to reduce speed according the angle of
        // rotation.
        if (state == AiState.Chase)
        {
            float angle = Vector3.Angle(newForward, lookDirection);
            if (angle > 45f)
            {
                // Within √2 of the catch distance (squared threshold 2*4 = 8 for a 2-unit catch),
                // a turn over 45 degrees scales speed by the cosine; at 60 degrees the speed is
                // halved.
                if ((player.position - myTransform.position).sqrMagnitude < 2 * chasingStats.requiredSqrDistanceToCatchTarget)
                {
                    desiredVelocity = myTransform.forward * desiredSpeed * Mathf.Cos(angle * Mathf.Deg2Rad);
                }
            }
        }
        // Tells FixedUpdate that desiredVelocity is fresh for this frame.
        correctVelocity = true;
    }

    /************************
      * 		CHASING
      ************************/
    public void chaseObject(Transform newTarget)
    {
        // Only changes the target; call chaseObject() afterwards to actually enter Chase.
        player = newTarget;
    }

    public void chaseObject()
    {
        changeState(AiState.Chase);
    }

    public void catchTarget()
    {
        // Collisions call this in any state, so outside Chase the call is ignored.
        if (state != AiState.Chase)
        {
            return;
        }
        if (chasingStats.catchReceiver != null)
        {
            Send(chasingStats.catchReceiver, chasingStats.catchFunctionName);
        }

        // If the follow-up state is Chase itself, the character stays in Chase. The distance check
        // in Update then calls this again every frame while the target is within reach.
        if (chasingStats.stateToChangeAfterCatch != AiState.Chase)
        {
            changeState(chasingStats.stateToChangeAfterCatch);
        }
    }

    public void endAttackAfterTime()
    {
        // Invoked by the Attack setup after attackMaxTime seconds; an earlier changeState cancels
        // it.
        changeState(attackStats.stateToChangeAfterTime);
    }


    private void Send(GameObject receiver_, string fn)
    {
        // An empty or null name sends nothing. A null receiver falls back to this object, and
        // DontRequireReceiver means a missing method raises no error.
        if (String.IsNullOrEmpty(fn))
        {
            return;
        }
        if (receiver_ == null)
        {
            receiver_ = this.gameObject;
        }
        receiver_.SendMessage(fn, this.gameObject, SendMessageOptions.DontRequireReceiver);
    }

    //########################
    // checkers
    //########################

    // checks if a chasing target is inside the chasingStats, to eventually run after the target.
    private void checkIfShouldChase()
    {
        // Both flags are rechecked because this repeat stays scheduled while the state lasts, even
        // if chasing is switched off in the meantime.
        if (!chasingStats.chasingEnabled || !chasingStats.chasingCheckEnabled)
        {
            return;
        }
        // Squared comparison: with a sight of 10, the player must be closer than 10 units (100
        // squared).
        if ((player.position - myTransform.position).sqrMagnitude < sqrSight)
        {
            changeState(AiState.Chase);
        }
    }

    // checks if the target is within sight, to eventually run away from the target.
    private void checkIfShouldRun()
    {
        if (!runningStats.runningAwayCheckEnabled || !runningStats.runningAwayEnabled)
        {
            return;
        }
        // Uses the same sight radius as the chase check, but switches to Run.
        if ((player.position - myTransform.position).sqrMagnitude < sqrSight)
        {
            changeState(AiState.Run);
        }
    }



    //### Animation helper methods

    public bool isAnimationKeyOk(string animationName)
    {
        // Rejects null or empty names and clips the Animation does not contain, so callers skip
        // the work instead of touching a missing clip.
        if (animationName == null || animationName == string.Empty)
        {
            return false;
        }
        if (animation_[animationName] == null)
        {
            return false;
        }
        return true;
    }
    public float getAnimationLength(string name)
    {
        // Clip length in seconds, or 0 when the clip is missing.
        return isAnimationKeyOk(name) ? animation_[name].length : 0;
    }

    public void changeAnimationSpeed(string name, float characterSpeed, float baseSpeed)
    {
        if (modifyAnimationSpeed && isAnimationKeyOk(name))
        {
            // Clip speed as a ratio; a character speed of 9 over a base speed of 6 plays the clip
            // at 1.5x.
            animation_[name].speed = characterSpeed / baseSpeed;
        }
    }

    public void changeAnimationSpeed(string name, float animationSpeed)
    {
        if (modifyAnimationSpeed && isAnimationKeyOk(name))
        {
            animation_[name].speed = animationSpeed;
        }
    }

    public void playAnimation(string name, float speed, bool modifySpeed, bool crossFade, float crossFadeTime)
    {
        if (isAnimationKeyOk(name))
        {
            // Speed is changed only when both the global switch and this call's flag are on.
            if (modifyAnimationSpeed && modifySpeed)
            {
                animation_[name].speed = speed;
            }

            if (crossFade)
            {
                // This overload sets the crossfade length; the four-argument version below uses
                // CrossFade's default fade length.
                animation_.CrossFade(name, crossFadeTime);
            }
            else
            {
                animation_.Play(name);
            }
        }
    }

    public void playAnimation(string name, float speed, bool modifySpeed, bool crossFade)
    {
        if (isAnimationKeyOk(name))
        {

            if (modifyAnimationSpeed && modifySpeed)
            {
                animation_[name].speed = speed;
            }

            if (crossFade)
            {
                animation_.CrossFade(name);
            }
            else
            {
                animation_.Play(name);
            }
        }
    }

    public void changeFollowPoint()
    {
        if (movementType == MovementType.Walking)
        {
            // keep the direction strictly horizontal
            if (followStats.randomFollow)
            {
                Vector2 randomCircle = UnityEngine.Random.insideUnitCircle;
                // The circle offset is normalized, so the walker's target lies on the rim, exactly
                // followRandomRadius away horizontally. A radius of 3 gives a point 3 units out.
                goToPosition = followStats.followObject.position + new Vector3(randomCircle.x, 0, randomCircle.y).normalized * followStats.followRandomRadius;
            }
            else
            {
                goToPosition = followStats.followObject.position;
            }
        }
        if (movementType == MovementType.Flying)
        {
            if (followStats.randomFollow)
            {
                Vector3 randomSphere = UnityEngine.Random.insideUnitSphere;
                // The sphere offset is not normalized, so a flyer's target can be anywhere inside
                // the sphere, not only on its surface.
                goToPosition = followStats.followObject.position + randomSphere * followStats.followRandomRadius;
            }
            else
            {
                goToPosition = followStats.followObject.position;
            }
        }

        float newDistance = (goToPosition - myTransform.position).magnitude;
        // Speed is set to cover the distance in one refresh interval: 12 units with a 2 s interval
        // gives 6, capped at followMaxSpeed.
        followStats.TempFollowSpeed = newDistance / followStats.constantFollowFrequency;
        if (followStats.TempFollowSpeed > followStats.followMaxSpeed)
        {
            followStats.TempFollowSpeed = followStats.followMaxSpeed;
        }
        if (animation_[followStats.animationData.STATE_ANIMATION_NAME] != null && modifyAnimationSpeed)
        {
            // The follow clip plays at the ratio of TempFollowSpeed to the state speed; 6 over a
            // speed of 4 plays it at 1.5x.
            animation_[followStats.animationData.STATE_ANIMATION_NAME].speed = followStats.TempFollowSpeed / followStats.speed;
        }
    }



    //class RandomrunStats comprueba la distancia para cambiar a RandomRun
    private void checkIfShouldChangeToRandom()
    {
        // Fires when the player is farther than randomRunDistance; 15 squared gives 225.
        if ((player.position - myTransform.position).sqrMagnitude > randomrunStats.SqrRandomRunDistance)
        {
            changeState(AiState.RandomRun);
        }
    }

    //class IdleStats comprueba la distancia para parar, y cambiar a Idle
    private void checkIfShouldStop()
    {
        // Fires when the player is farther than maxDistance, switching the character to Idle.
        if ((player.position - myTransform.position).sqrMagnitude > idleStats.SqrMaxDistance)
        {
            changeState(AiState.Idle);
        }
    }

    //	class FreeRoamStats // comprueba si el target está cerca, y cambiar target
    private bool checkIfTargetIsNear()
    {
        if (movementType == MovementType.Walking)
        {
            // keep the direction strictly horizontal
            goToPosition.y = myTransform.position.y;
        }
        // With a required distance of 1, the target counts as reached inside 1 unit.
        if ((myTransform.position - goToPosition).sqrMagnitude < requiredSqrDistanceToChangeTarget)
        {
            return true;
        }
        return false;
    }

    // class ChasingStats //comprueba si el target está cerca, y ejecuta la rutina de cogerlo
    private bool checkIfChaseTargetIsNear()
    {
        // Full 3D distance to the player, compared with the squared catch distance from
        // chasingStats.
        if ((myTransform.position - player.position).sqrMagnitude < chasingStats.requiredSqrDistanceToCatchTarget)
        {
            return true;
        }

        return false;
    }

    /************************
      * 		DIE
      ************************/
    public void die()
    {
        // Going through changeState means pending invokes are cancelled and the cargo is released.
        changeState(AiState.Dead);
    }


    /************************
      * 	HELPER METHODS
      ************************/

    // Use this method if you want the agent to chase a target
    public void toggleChase(bool willChase)
    {
        // With true and chasing enabled, it releases the cargo and crossfades the chase clip; with
        // false it only cancels every pending invoke.
        if (willChase)
        {
            if (!chasingStats.chasingEnabled)
            {
                return;
            }
            if (cargo != null)
            {
                cargo.enabled = true;
                if (cargo.gameObject.GetComponent<Rigidbody>() == null)
                {

                    cargo.gameObject.AddComponent<Rigidbody>();
                }
                cargo.transform.parent = null;
            }
            playAnimation(chasingStats.animationData.STATE_ANIMATION_NAME, 1F, false, true);
        }
        else
        {
            CancelInvoke();
        }
    }

    // Use this method if you want the agent to run away or run randomly from a target
    public void toggleRun(bool willRun, bool isRandom)
    {
        if (willRun)
        {

            if (!runningStats.runningAwayEnabled)
            {
                return;
            }
            if (cargo != null)
            {
                cargo.enabled = true;
                if (cargo.gameObject.GetComponent<Rigidbody>() == null)
                {

                    cargo.gameObject.AddComponent<Rigidbody>();
                }
                cargo.transform.parent = null;
            }

            // The run clip speed is the ratio of run speed to the clip's base speed: 9 over 6
            // plays it at 1.5x.
            playAnimation(runningStats.animationData.STATE_ANIMATION_NAME, runningStats.speed / runningStats.animationData.baseSpeed, true, true);

            if (isRandom)
            {
                // changeRandomDirection picks a target only in RandomRun or in unlimited FreeRoam;
                // in any other state this does nothing.
                changeRandomDirection();
            }
            else
            {
                // Clears every pending invoke before starting the run-away re-target loop, so only
                // that loop is left running.
                CancelInvoke();
                if (runningStats.isRunRandom)
                {
                    changeRandomRunAwayDirection();
                }
            }
        }
    }
    //########################
    // RandomMovementModifiers
    //#########################

    public void changeTargetOnSphere()
    {
        if (movementType == MovementType.Walking)
        {
            // keep the direction strictly horizontal
            Vector2 randomCircle = UnityEngine.Random.insideUnitCircle;
            // A walker re-targets only in FreeRoam. The point lies on the rim of a circle around
            // startPosition, with freeRoamLimitDistance as the radius when limited and
            // runRandomRadius otherwise.
            if (state == AiState.FreeRoam)
            {
                if (freeroamStats.isFreeRoamSphereLimited)
                {
                    goToPosition = startPosition + new Vector3(randomCircle.x, 0, randomCircle.y).normalized * freeroamStats.freeRoamLimitDistance;
                }
                else
                {
                    goToPosition = startPosition + new Vector3(randomCircle.x, 0, randomCircle.y).normalized * freeroamStats.runRandomRadius;
                    // Unlimited roaming re-targets after a random delay: with min 2, max 6 and a
                    // value of 0.25, 2+0.25*4 = 3 seconds.
                    Invoke("changeTargetOnSphere", (freeroamStats.runRandomMinTime + UnityEngine.Random.value * (freeroamStats.runRandomMaxTime - freeroamStats.runRandomMinTime)));
                }
            }
        }
        else if (movementType == MovementType.Flying)
        {
            Vector3 randomSphere = UnityEngine.Random.insideUnitSphere;
            // A flyer gets a point inside a sphere of freeRoamLimitDistance in any state, with no
            // timer; it gets a new one only through Update's near check when roaming is
            // sphere-limited.
            goToPosition = startPosition + randomSphere * freeroamStats.freeRoamLimitDistance;
        }
    }

    public void changeRandomDirection()
    {
        if (state == AiState.RandomRun)
        {
            if (movementType == MovementType.Walking)
            {
                // The target distance is runRandomMaxTime times speed: 3 s at speed 6 puts it 18
                // units away in a random horizontal direction.
                goToPosition = myTransform.position + (new Vector3(UnityEngine.Random.value - 0.5f, 0, UnityEngine.Random.value - 0.5f)).normalized * randomrunStats.runRandomMaxTime * randomrunStats.speed;
            }
            else if (movementType == MovementType.Flying)
            {
                goToPosition = myTransform.position + (new Vector3(UnityEngine.Random.value - 0.5f, UnityEngine.Random.value - 0.5f, UnityEngine.Random.value - 0.5f)).normalized * randomrunStats.runRandomMaxTime * randomrunStats.speed;
            }
            // Reschedules itself only while the state still matches; once the state changes, the
            // next call picks nothing and the loop ends.
            Invoke("changeRandomDirection", UnityEngine.Random.value * (randomrunStats.runRandomMaxTime - randomrunStats.runRandomMinTime) + randomrunStats.runRandomMinTime);
        }
        else if (state == AiState.FreeRoam && !freeroamStats.isFreeRoamSphereLimited)
        {
            if (movementType == MovementType.Walking)
            {
              goToPosition = myTransform.position + (new Vector3(UnityEngine.Random.value - 0.5f, 0, UnityEngine.Random.value - 0.5f)).normalized * freeroamStats.runRandomMaxTime * freeroamStats.speed;
            }
            else if (movementType == MovementType.Flying)
            {
                goToPosition = myTransform.position + (new Vector3(UnityEngine.Random.value - 0.5f, UnityEngine.Random.value - 0.5f, UnityEngine.Random.value - 0.5f)).normalized * freeroamStats.runRandomMaxTime * freeroamStats.speed;
            }
            Invoke("changeRandomDirection", UnityEngine.Random.value * (freeroamStats.runRandomMaxTime - freeroamStats.runRandomMinTime) + freeroamStats.runRandomMinTime);
        }
    }

    // used changeRandomDirection method  after leaving a target

    public void changeRandomRunAwayDirection()
    {
        if (movementType == MovementType.Walking)
        {
            // keep the direction strictly horizontal

            Vector2 randomCircle = UnityEngine.Random.insideUnitCircle;
            // The point is runRandomRadius straight away from the player plus a random rim offset
            // of the same radius. With a radius of 5 it lands between 0 and 10 units from the
            // character.
            goToPosition = myTransform.position + (myTransform.position - player.position).normalized * runningStats.runRandomRadius + new Vector3(randomCircle.x, 0, randomCircle.y).normalized * runningStats.runRandomRadius;

        }
        else if (movementType == MovementType.Flying)
        {
            Vector3 randomSphere = UnityEngine.Random.insideUnitSphere;
            goToPosition = myTransform.position + (myTransform.position - player.position).normalized * runningStats.runRandomRadius + randomSphere * runningStats.runRandomRadius;
        }
        // Reschedules itself regardless of state; only CancelInvoke, run by changeState and
        // toggleRun, ends the loop.
        Invoke("changeRandomRunAwayDirection", UnityEngine.Random.value * (runningStats.runRandomMaxTime - runningStats.runRandomMinTime) + runningStats.runRandomMinTime);
    }

    private void OnCollisionEnter(Collision col)
    {
        // Any collision with the player's transform calls catchTarget, whether or not
        // isCatchOnCollision is set; catchTarget ignores it outside Chase.
        if (col.transform == player)
        {
            catchTarget();
        }
    }

    private void facePlayer(bool isImmediate)
    {
        if (player == null)
        {
            return;
        }
        Vector3 direction = (player.position - myTransform.position);
        if (movementType == MovementType.Walking)
        {
            // keep the direction strictly horizontal
            direction.y = 0;
        }
        if (!isImmediate)
        {
            // The non-immediate mode turns a deltaTime*turnSpeed fraction toward the player each
            // call; both Update callers pass true and snap instead.
            direction = Vector3.Slerp(myTransform.forward, direction, Time.deltaTime * turnSpeed);
        }
        myTransform.forward = direction;
    }

    // It's not used anymore
    private void tryToUnstuck()
    {
        Vector2 randomCircle = UnityEngine.Random.insideUnitCircle;
        Vector3 rightDir = (myTransform.position - goToPosition).normalized;
        rightDir += new Vector3(randomCircle.x, 0, randomCircle.y).normalized * 500;
        isUnstucking = true;
        timeRaycastsUnlock = Time.time + timeForUnstuck;
    }

    private void endUnstucking()
    {
        timeRaycastsUnlock = -1;
        isUnstucking = false;
    }
}
