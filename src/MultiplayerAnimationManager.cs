/*
 * Keeps animation in step across a Photon network and drives remote walk animation from observed
 * movement. Each play or change method forwards the same call by RPC to every other client when it
 * runs on the owning copy, then plays it locally. A remote copy that receives the RPC is not the
 * owner, so it only plays. While a movement animation is active, Update samples the position every
 * frame into a short rolling window and derives an average speed from it; on remote copies that
 * speed drives the walk animation.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultiplayerAnimationManager : AnimationManager
{
    private UnityEngine.Transform _transform;
    private PhotonView photonView;
    /// <summary>
    /// Cap on samples kept in movements; with 6 the window holds the six most recent frames.
    /// </summary>
    public float maxMovementPositions = 6;

    /// <summary>
    /// Latest result of getAverageVelocity in units per second, refreshed every frame while a
    /// movement animation plays, on owner and remote copies alike.
    /// </summary>
    public float currentVelocity;

    public List<MovementInTime> movements;

    [System.Serializable]
    public class MovementInTime
    {
        public UnityEngine.Vector3 position;
        public float time;

        public MovementInTime(UnityEngine.Vector3 move, float t)
        {
            this.position = move;
            this.time = t;
        }
    }

    private void Awake()
    {
        // Created here so addMovementToList can append without a null check.
        this.movements = new List<MovementInTime>();

        this.photonView = this.GetComponent<PhotonView>();
        this._transform = base.transform;
    }

    [PunRPC]
    public override void playJumpAnimation()
    {
        // Only the owner broadcasts; a remote copy receiving this RPC skips the send, so the call
        // is not echoed back and forth. The same guard appears in every overridden play method
        // below.
        if (this.photonView.isMine)
        {
            this.photonView.RPC("playJumpAnimation", PhotonTargets.Others);
        }

        base.playJumpAnimation();
    }

    [PunRPC]
    public override void playIdleAnimation()
    {
        if (this.photonView.isMine)
        {
            this.photonView.RPC("playIdleAnimation", PhotonTargets.Others);
        }

        base.playIdleAnimation();
    }

    [PunRPC]
    public override float playClimbStartAnimation(float defaultTime)
    {
        if (this.photonView.isMine)
        {
            this.photonView.RPC("playClimbStartAnimation", PhotonTargets.Others, defaultTime);
        }

        return base.playClimbStartAnimation(defaultTime);
    }

    [PunRPC]
    public override void playClimbAnimation(float speed, bool crossFade)
    {
        if (this.photonView.isMine)
        {
            this.photonView.RPC("playClimbAnimation", PhotonTargets.Others, speed, crossFade);
        }

        base.playClimbAnimation(speed, crossFade);
    }

    [PunRPC]
    public override float playClimbEndAnimation(float defaultTime)
    {
        if (this.photonView.isMine)
        {
            this.photonView.RPC("playClimbEndAnimation", PhotonTargets.Others, defaultTime);
        }

        return base.playClimbEndAnimation(defaultTime);
    }

    [PunRPC]
    public override void playAttackAnimation()
    {
        if (this.photonView.isMine)
        {
            this.photonView.RPC("playAttackAnimation", PhotonTargets.Others);
        }

        base.playAttackAnimation();
    }

    [PunRPC]
    public override void playAttackAnimation(int index)
    {
        if (this.photonView.isMine)
        {
            this.photonView.RPC("playAttackAnimation", PhotonTargets.Others, index);
        }

        base.playAttackAnimation(index);
    }

    [PunRPC]
    public override void changeAnimationToMovement(float maximumSpeed)
    {
        if (this.photonView.isMine)
        {
            this.photonView.RPC("changeAnimationToMovement", PhotonTargets.Others, maximumSpeed);
        }

        // Drops samples taken before the switch, so the first speeds reported are measured over
        // the new movement only.
        this.clearMovementList();

        base.changeAnimationToMovement(maximumSpeed);
    }

    private void Update()
    {
        if (this.isMovementAnimation)
        {
            var pos = this._transform.position;

            // The sample is added before averaging, so the current frame counts in the speed.
            this.addMovementToList(new MovementInTime(pos, Time.time));

            this.currentVelocity = this.getAverageVelocity();

            // The owner only records its speed; the walk animation is driven from the sampled
            // speed only on remote copies.
            if (photonView.isMine)
            {
                return;
            }
            else
            {
                playWalkAnimation(this.currentVelocity, this.maxVelocity);
            }
        }
    }

    private void clearMovementList()
    {
        if (this.movements == null)
        {
            this.movements = new List<MovementInTime>();
        }
        // Empties the list while keeping the same instance.
        if (this.movements.Count > 0)
        {
            this.movements.RemoveRange(0, this.movements.Count);
        }
    }

    private float getAverageVelocity()
    {
        // A speed needs at least two samples for a distance and a time span, so right after
        // clearing this returns 0.
        if(this.movements == null || this.movements.Count < 2)
        {
            return 0;
        }
        float averageVelocity = 0;
        int lastIndex = this.movements.Count;

        // Straight-line distance between the oldest and newest samples over the time between them:
        // from (0,0,0) at 1.0s to (3,0,4) at 1.5s gives 5 / 0.5 = 10.
        averageVelocity = (this.movements[lastIndex - 1].position - this.movements[0].position).magnitude / (this.movements[lastIndex - 1].time - this.movements[0].time);

        return averageVelocity;
    }

    private void addMovementToList(MovementInTime movement)
    {
        // Oldest sample is removed before adding, so with a cap of 6 a seventh frame evicts the
        // first and the count stays at 6.
        if(this.movements.Count >= this.maxMovementPositions)
        {
            this.movements.RemoveAt(0);
        }

        this.movements.Add(movement);
    }
}
