/*
 * Receives knockback for a networked player. ApplyForce sends an RPC to the PhotonView owner, and
 * on that client applyForce turns the force into a launch velocity and plays the hit sound. If the
 * player was walking, it also disables walking for a stun time, after which reenableMovement
 * restores it. Cached_rigidbody exposes the body cached in Awake so attackers can read its mass.
 */
using UnityEngine;

[RequireComponent(typeof(PhotonView))]
public class NetworkHitReceiver : Photon.PunBehaviour
{
    private PhotonView photonView;

    private Rigidbody _rigidbody;
    private Transform _transform;

    public MovementController moveController;

    public AnimationSoundSerialized soundOnReceiveHit;
    public AnimationSoundSerialized soundOnHitOtherPlayers;

    public float stunDurationBase = 0.1f;
    public float stunDurationFacor = 0.08f;

    private void Awake()
    {
        var moveControllerObj = GameObject.Find("MovementController");
        if (moveControllerObj != null)
        {
            moveController = moveControllerObj.GetComponent<MovementController>();
        }
		_transform = transform;
        _rigidbody = rigidbody;
        photonView = base.photonView;
    }

    #region ApplyForce
    public void ApplyForce(Vector3 force)
    {
        // The RPC targets photonView.owner, so the push is applied only on the client that owns
        // this player's body.
        photonView.RPC("applyForce", photonView.owner, new object[] { force });
    }

    [PunRPC]
    void applyForce(Vector3 force)
    {
        // Force 100 on mass 1: 100^0.625 ≈ 17.8, plus 6 gives about 23.8, so the +6 sets a minimum
        // launch speed.
        float forceIntensity = Mathf.Pow(force.magnitude / _rigidbody.mass, 0.625f) + 6;     // 0.625 = 1/1.6
        forceIntensity *= 1;
        Vector3 flyDirection = force.normalized * forceIntensity;
        playHitReceivedSound();
        // For intensity 23.8, (23.8 × 0.625)^0.3 ≈ 2.25, times 0.25 gives about 0.56 s of stun.
        float stunDuration = 0.25f * Mathf.Pow(forceIntensity * 0.625f, 0.3f);

        // A player who is not in the Walk state only hears the sound and keeps their velocity.
        if (MoveState.Instance.currentMoveState == MoveState.moveState.Walk)
        {
            if (moveController != null) moveController.endMove(Vector2.zero);

            MoveState.Instance.CanWalk = false;
            MoveState.Instance.isFlying = false;
            MoveState.Instance.currentMoveState = MoveState.moveState.None;
            if (_rigidbody != null)
            {
                // Forces an upward launch of at least a quarter of the intensity, about 5.9 for
                // intensity 23.8.
                if (flyDirection.y < forceIntensity / 4)
                    flyDirection.y = forceIntensity / 4;

                _rigidbody.angularVelocity = Vector3.zero;
                _rigidbody.velocity = flyDirection;

                // Invoke calls by name, so reenableMovement must keep that name.
                Invoke("reenableMovement", stunDuration);
            }
        }
    }

    public void reenableMovement()
    {
        MoveState.Instance.CanWalk = true;
        MoveState.Instance.currentMoveState = MoveState.moveState.Walk;
    }

    public void playHitReceivedSound()
    {
        CharacterSounds.playCustomSound(soundOnReceiveHit, _transform.position);
    }
    #endregion

    public Rigidbody Cached_rigidbody
    {
        get
        {
            return _rigidbody;
        }
    }

}
