/*
 * Multiplayer version of PointsOnCollision. It tracks the network owner id of the last player to
 * touch the object, the same way NetworkPoints does. crashObject uses that id so only the credited
 * player's client adds points, while the other clients just play the crash. setBaseClassVariables
 * copies settings from a single-player component and widens its layer masks to cover remote
 * players.
 */
using UnityEngine;

/// <summary>
/// PointsOnCollision for multiplayer
/// </summary>
public class NetworkPointsOnCollision : PointsOnCollision {

    #region variables
    private Rigidbody _rigidbody;

    /// <summary>
    /// int.MinValue means no player has touched the object since creation or the last Reset.
    /// </summary>
    private int lastPlayerID = int.MinValue;
    #endregion

    #region properties
    protected override void OnCollisionEnter(Collision col)
    {
        if (col.transform.tag == "Player" || col.transform.tag == "OtherPlayer")
        {
            lastPlayerID = col.transform.GetComponent<PhotonView>().ownerId;
        }
        else{
            NetworkPointsOnCollision tmpPoints = col.transform.GetComponent<NetworkPointsOnCollision>();
            // Inherits credit only from another object that already has an owner, so an untouched
            // object cannot clear this one's owner.
            if (tmpPoints && tmpPoints.lastPlayerID > int.MinValue)
            {
                lastPlayerID = tmpPoints.LastPlayerID;
            }
        }

        base.OnCollisionEnter(col);
    }

    /// <summary>
    /// Sets/Gets lastPlayerID, the ID of the last player that has scored points with this object
    /// </summary>
    public int LastPlayerID
    {
        get
        {
            return lastPlayerID;
        }
        set
        {
            lastPlayerID = value;
        }
    }
    #endregion

    public void Reset()
    {
        // Clears the owner and stops the body, so the object starts over uncredited.
        lastPlayerID = int.MinValue;

		if(_rigidbody == null)
			_rigidbody = rigidbody;
        if (_rigidbody != null && !_rigidbody.isKinematic)
        {
            _rigidbody.velocity = Vector3.zero;
            _rigidbody.angularVelocity = Vector3.zero;
        }
		restartAddedPoints();
    }

    public void setBaseClassVariables(PointsOnCollision points)
    {
        // As named, otherPlayerLayer holds the "Player" layer and playerLayer holds the
        // "OtherPlayers" layer.
        int otherPlayerLayer = LayerMask.NameToLayer("Player");
        int playerLayer = LayerMask.NameToLayer("OtherPlayers");
        instantPointsMask = points.instantPointsMask;
        conditionalPointsMask = points.conditionalPointsMask;
        // If a copied mask includes the Player layer bit, the OtherPlayers bit is added, so a
        // single-player mask that accepts the player also accepts remote players.
        if(((1 << otherPlayerLayer) & instantPointsMask.value) != 0)
        {
            instantPointsMask|= (1<<playerLayer);
        }
        if (((1 << otherPlayerLayer) & conditionalPointsMask.value) != 0)
        {
            conditionalPointsMask |= (1 << playerLayer);
        }
        minVelocityToConditionalPoints = points.minVelocityToConditionalPoints;
        useDefaulSoundOnCrashIfNone = points.useDefaulSoundOnCrashIfNone;
        crashSound = points.crashSound;
        PointsForMess = points.PointsForMess;
        soundOnCollision = points.soundOnCollision;
        messDistance = points.messDistance;
        timeBetweenSounds = points.timeBetweenSounds;
        maxVolumeSpeed = points.maxVolumeSpeed;
        color = points.color;
        displayName = points.displayName;
        displayGrandparent = points.displayGrandparent;

        // Reruns Awake so that setup sees the copied values.
        Awake();
    }

    public override void crashObject(float vol)
    {
        // With owner id 5, the client whose player is 5 crashes the object and adds points, other
        // clients crash it without points, and with no owner nothing happens at all.
        if (LastPlayerID > int.MinValue && LastPlayerID == NetworkPlayer.MyInstance.photonView.ownerId)
        {
            base.crashObject(vol);
        }
        else if (LastPlayerID > int.MinValue)
        {
            crashObjectWithoutAddingPoints(vol);
        }
    }
}
