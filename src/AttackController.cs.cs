/*
 * Turns an attack request into physical hits and scoring. attack enforces a cooldown and plays the
 * animation and an optional delayed sound. For hand attacks it then calls handHit, which
 * sphere-casts forward from the attack transform and, in multiplayer, again from each of that
 * transform's children. Any rigidbody struck goes to proceedAttackOnObject: bodies on the
 * other-player layer are pushed through their NetworkHitReceiver and award hit points, while other
 * bodies get a mass-scaled force and are routed by tryToAddPoints to whichever points component
 * they carry. setPlayerObject must run first, since it fills the stats, animation and player layer
 * that the other methods read.
 */
using UnityEngine;

public class AttackController : MonoBehaviour {
    public bool attackAutomatic = false;
    public bool attackOnCollision = false;
    public bool rayDistanceToAutoAttack = false;
    AttackStats stats;
    public LayerMask layersToHit;
    public LayerMask layersToHitMultiplayer;
    public float multiplayerRangeFactor = 1.2f;
    AnimationManager playerAnimation;
    private float lastAttack;
    private RaycastHit hit;
    /// <summary>
    /// Layer of the attacking player object, set in setPlayerObject and tested against the points
    /// components' layer masks.
    /// </summary>
    private int playerLayer;
    public float singleplayerRadiusFactor = 1.2f;

    public bool useSecondRaycastForMultiplayer = true;
    public float forceToVolumeFactor = 150f;
    /// <summary>
    /// Compared with the struck object's layer in proceedAttackOnObject to tell remote players from
    /// props.
    /// </summary>
    public int otherPlayerLayer = 29;                   //OtherPlayer HardCoded

    public void attack()
    {
        // Cooldown: with timeBetweenAttacks 0.5 and the last attack at 10.0, a call at 10.3
        // returns here and a call at 10.5 goes through.
        if (lastAttack + stats.stats.timeBetweenAttacks > Time.time)
            return;
        // Stamping the time before any effect makes the cooldown count from the attempt, whether
        // or not anything is hit.
        lastAttack = Time.time;
        playerAnimation.playAttackAnimation();
        if (stats.stats.playAttackSound && stats.stats.soundOnAttack != null)
        {
            // Random.value lies in [0,1], so a soundProbability of 0.3 plays the sound on about
            // three attacks in ten, and a value of 1 or more always plays it.
            if (UnityEngine.Random.value < stats.stats.soundProbability)
            {
                // Invoke calls playAttackSound by name after the delay, so renaming that method
                // silences delayed sounds.
                if (stats.stats.attackSoundDelay > 0)
                    Invoke("playAttackSound", stats.stats.attackSoundDelay);
                else
                    playAttackSound();
            }
        }
        // Only Hand attacks hit anything here; other types just animate and play sound.
        if (stats.stats.type == StatsAssets.AttackType.Hand)
            handHit();
    }

    public void handHit()
    {
        Vector3 hitNormalDirection = stats.transform_.forward;
        // This cast runs in both modes, and its radius is widened by singleplayerRadiusFactor: for
        // example, radius 0.5 × 1.2 = 0.6.
        if (Physics.SphereCast(stats.transform_.position, (stats.stats.attackSphereRadius* singleplayerRadiusFactor), stats.transform_.forward, out hit, stats.stats.range, layersToHit))                               //Hit against rigidbody and nonrigidbody
        {
            // The push goes into the struck surface, opposite its normal, rather than straight
            // ahead.
            hitNormalDirection = -hit.normal;
            if (hit.rigidbody != null)
                proceedAttackOnObject(hit.rigidbody.gameObject, hitNormalDirection);                //Hit against object with rigidbody
        }

        if (GameState.MultiplayerMode)                                             //Same hit but against multiplayer network
        {
            // Iterating a Transform visits its direct children, so each child of the attack
            // transform is one extra cast origin.
            foreach (Transform spherePosition in stats.transform_)
            {
                // Uses the unscaled radius but a longer reach: range 2 × multiplayerRangeFactor
                // 1.2 = 2.4.
                if (Physics.SphereCast(spherePosition.position, stats.stats.attackSphereRadius, spherePosition.forward, out hit, (stats.stats.range * multiplayerRangeFactor), layersToHitMultiplayer))
                {
                    hitNormalDirection = stats.transform_.forward;
                    if (hit.rigidbody != null)
                    {
                        proceedAttackOnObject(hit.rigidbody.gameObject, hitNormalDirection);
                        // Stops at the first child cast that hits a rigidbody, so this loop
                        // affects at most one object per attack.
                        break;
                    }
                }
            }
        }
    }

    public void proceedAttackOnObject(GameObject obj, Vector3 hitDirection)
    {
        if (obj.layer == otherPlayerLayer)                 //OtherPlayer HardCoded
        {
            NetworkHitReceiver rcv = obj.GetComponent<NetworkHitReceiver>();
            if (rcv != null && rcv.Cached_rigidbody != null)
            {
                // Speed change the push would cause. Force 10 on mass 2 gives 5, which is above 2,
                // so the hit scores 1 point; force 10 on mass 10 gives 1 and scores 2.
                float speed = stats.stats.force / rcv.Cached_rigidbody.mass;            //How many diferent speed it will be
                playHitOtherPlayerSound(rcv.soundOnHitOtherPlayers);

                if (speed > 2)              //If it is because it hits a rolling ball, it will give less points
                {
                    PointController.Instance.addPlayerHitPoints(1);
                }
                else  //More points in case it is hit like 'normal'
                {
                    PointController.Instance.addPlayerHitPoints(2);
                }
                // The force is handed to the receiver, which applies it on the owning client.
                rcv.ApplyForce(hitDirection * stats.stats.force);
            }
        }
        else
        {
            var tmpRigidbody = obj.rigidbody;

            // Gives every push a small upward part, so a flat or downward hit direction still
            // lifts the object a little.
            if (hitDirection.y < 0.1f)
                hitDirection.y = 0.1f;

            // Value derived from force for the points sound and crash logic: force 300 with the
            // default factor 150 gives 2.
            float velocity = stats.stats.force / forceToVolumeFactor;

            if (tmpRigidbody != null)
            {
                addForceToTarget(tmpRigidbody, hitDirection, stats.stats.force);                    //If it's a rigidbody (no limit on attack)
                // Points are tried only when the object has a rigidbody.
                tryToAddPoints(obj, velocity);
            }

            velocity *= UnityEngine.Random.Range(1.01f, 3f);

            // Lets the struck object run its own extra hit reaction if it has a CustomCollision.
            CustomCollision customCollision = tmpRigidbody.gameObject.GetComponent<CustomCollision>();
            if (customCollision != null)
            {
                customCollision.processCustomCollision();
            }
        }
    }


    /// <summary>
    /// Picks one points component per object. In multiplayer, NetworkPointsOnCollision wins over
    /// NetworkPoints; in single player, PointsOnCollision wins over Points. Objects with none of
    /// them get no sound or points.
    /// </summary>
    private void tryToAddPoints(GameObject obj, float velocity)
    {
        Debug.Log("TryToAdPoints");
        if (GameState.MultiplayerMode)
        {
            NetworkPointsOnCollision netPointsC = obj.GetComponent<NetworkPointsOnCollision>();
            if (netPointsC != null)
            {
                processPoints(netPointsC, velocity);
            }
            else
            {
                NetworkPoints netPoints = obj.GetComponent<NetworkPoints>();
                if (netPoints != null)
                {
                    processPoints(netPoints, velocity);
                }
            }
        }
        else
        {

            PointsOnCollision pointsC = obj.GetComponent<PointsOnCollision>();
            if (pointsC != null)
            {
                processPoints(pointsC, velocity);
            }
            else
            {
                Points points = obj.GetComponent<Points>();
                if (points != null)
                {
                    processPoints(points, velocity);
                }
            }
        }
    }

    private void processPoints(PointsOnCollision pts, float velocity)
    {
        pts.playSoundVelocity(velocity);

        // Shifting 1 by the player layer gives that layer's mask bit, for example layer 8 gives
        // 256. An instant mask crashes the object at any velocity, while a conditional mask
        // crashes it only above minVelocityToConditionalPoints.
        if (((1 << playerLayer) & pts.instantPointsMask.value) != 0)
        {
            pts.crashObject(velocity);
        }
        else if (((1 << playerLayer) & pts.conditionalPointsMask.value) != 0)
        {
            if (velocity > pts.minVelocityToConditionalPoints)
            {
                pts.crashObject(velocity);
            }
        }
    }

    /// <summary>
    /// Plain Points objects only play their collision sound here.
    /// </summary>
    private void processPoints(Points pts, float velocity)
    {
        pts.playSoundVelocity(velocity);
    }

    private void processPoints(NetworkPoints pts, float velocity)
    {
        // Records the local player's network owner id so the object later credits this player when
        // it scores.
        pts.LastPlayerID = NetworkPlayer.MyInstance.photonView.ownerId;
        pts.playSoundVelocity(velocity);
    }

    private void processPoints(NetworkPointsOnCollision pts, float velocity)
    {
        pts.LastPlayerID = NetworkPlayer.MyInstance.photonView.ownerId;
        pts.playSoundVelocity(velocity);

        if (((1 << playerLayer) & pts.instantPointsMask.value) != 0)
        {
            pts.crashObject(velocity);
        }
        else if (((1 << playerLayer) & pts.conditionalPointsMask.value) != 0)
        {
            if (velocity > pts.minVelocityToConditionalPoints)
            {
                pts.crashObject(velocity);
            }
        }
    }

    #region rigidbody
    /// <summary>
    /// Scales the stats force by mass. With a stats force of 100, mass 0.2 gives 20, mass 0.5 keeps
    /// 100, mass 5 gives 500, and mass 20 is capped at 1000.
    /// </summary>
    void addForceToTarget(Rigidbody tmpRigidbody, Vector3 hitDirection, float force)
    {
        float thisForce = stats.stats.force;
        if (tmpRigidbody.mass < 0.25)
            thisForce *= tmpRigidbody.mass;
        else if (tmpRigidbody.mass > 10)
            thisForce *= 10f;
        else if (tmpRigidbody.mass > 1)
            thisForce *= tmpRigidbody.mass;
        tmpRigidbody.AddForce(hitDirection * thisForce);
    }
    #endregion

    public void playAttackSound()
    {
        CharacterSounds.playCustomSound(stats.stats.soundOnAttack, stats.transform_.position);
    }
    public void setPlayerObject(GameObject playerObject)
    {
        // All components are read from the given player object, which must carry a CharacterStats
        // whose attackStats supplies the numbers and the cast origin.
        playerAnimation = playerObject.GetComponent<AnimationManager>();
        CharacterStats characterStats = playerObject.GetComponent<CharacterStats>();
        stats = characterStats.attackStats;
        playerLayer = playerObject.layer;
    }
    public void playHitOtherPlayerSound()
    {
        CharacterSounds.playCustomSound(stats.stats.soundOnHiOtherPlayers, stats.transform_.position);
    }
    /// <summary>
    /// Used for player hits; plays the sound configured on the struck player's receiver.
    /// </summary>
    public void playHitOtherPlayerSound(AnimationSoundSerialized newSound)
    {
        CharacterSounds.playCustomSound(newSound, stats.transform_.position);
    }

    /// <summary>
    /// Draws in the editor the multiplayer cast volume of each child origin: a sphere at the start,
    /// a sphere at range × multiplayerRangeFactor, and four lines joining their top, bottom, right
    /// and left edges.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // Before setPlayerObject runs, stats is null, so nothing is drawn.
        if (stats == null || stats.transform_ == null)
            return;

        foreach (Transform sphereCastPosition in stats.transform_)
        {
            Gizmos.DrawWireSphere(sphereCastPosition.position, stats.stats.attackSphereRadius);
            Gizmos.DrawWireSphere(sphereCastPosition.position + (sphereCastPosition.forward * stats.stats.range * multiplayerRangeFactor), stats.stats.attackSphereRadius);
            Gizmos.DrawLine(sphereCastPosition.position + (sphereCastPosition.up * stats.stats.attackSphereRadius), (sphereCastPosition.position + (sphereCastPosition.forward * stats.stats.range * multiplayerRangeFactor)) + (sphereCastPosition.up * stats.stats.attackSphereRadius));
            Gizmos.DrawLine(sphereCastPosition.position - (sphereCastPosition.up * stats.stats.attackSphereRadius), (sphereCastPosition.position + (sphereCastPosition.forward * stats.stats.range * multiplayerRangeFactor)) - (sphereCastPosition.up * stats.stats.attackSphereRadius));
            Gizmos.DrawLine(sphereCastPosition.position + (sphereCastPosition.right * stats.stats.attackSphereRadius), (sphereCastPosition.position + (sphereCastPosition.forward * stats.stats.range * multiplayerRangeFactor)) + (sphereCastPosition.right * stats.stats.attackSphereRadius));
            Gizmos.DrawLine(sphereCastPosition.position - (sphereCastPosition.right * stats.stats.attackSphereRadius), (sphereCastPosition.position + (sphereCastPosition.forward * stats.stats.range * multiplayerRangeFactor)) - (sphereCastPosition.right * stats.stats.attackSphereRadius));
        }
    }
}
