/*
 * Adds attribution to a Points object in multiplayer. lastPlayerID records which network owner
 * last touched the object, either directly through a player collision or passed on from another
 * NetworkPoints object that already had an owner. sendPointsInfo then reports points only on the
 * client whose local player holds that id, so each score is sent once. Reset and
 * setBaseClassVariables let the object be cleared and configured from a single-player component at
 * runtime.
 */
using UnityEngine;

public class NetworkPoints : Points {

    private Rigidbody _rigidbody;
    /// <summary>
    /// int.MinValue marks "no owner yet", and every check compares against it.
    /// </summary>
    private int lastPlayerID = int.MinValue;

    protected override void OnCollisionEnter(Collision col)
    {
        if (col.transform.tag == "Player" || col.transform.tag == "OtherPlayer")
        {
            // Objects with either tag must carry a PhotonView, and its owner id becomes the
            // credited player.
            lastPlayerID = col.transform.GetComponent<PhotonView>().ownerId;
        }
        else
        {
            NetworkPoints tmpPoints = col.transform.GetComponent<NetworkPoints>();
            // Credit passes along a chain: a ball knocked by player 3 that then hits another
            // object gives that object id 3 too.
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

    public void Reset()
    {
        lastPlayerID = int.MinValue;

        // The rigidbody is fetched lazily, since Reset may run before anything else has looked it
        // up.
        if (_rigidbody == null)
            _rigidbody = rigidbody;
        if (_rigidbody != null && !_rigidbody.isKinematic)
        {
            _rigidbody.velocity = Vector3.zero;
            _rigidbody.angularVelocity = Vector3.zero;
        }
        restartCheckMess();
        restartAddedPoints();
    }

    public void setBaseClassVariables(PointsOnCollision points)
    {
        PointsForMess = points.PointsForMess;
        soundOnCollision = points.soundOnCollision;
        messDistance = points.messDistance;
        timeBetweenSounds = points.timeBetweenSounds;
        maxVolumeSpeed = points.maxVolumeSpeed;
        color = points.color;
        displayName = points.displayName;
        displayGrandparent = points.displayGrandparent;

        // Awake is called again so that the base-class setup uses the copied values.
        Awake();
    }

    public void setBaseClassVariables(Points points)
    {
        PointsForMess = points.PointsForMess;
        soundOnCollision = points.soundOnCollision;
        messDistance = points.messDistance;
        timeBetweenSounds = points.timeBetweenSounds;
        maxVolumeSpeed = points.maxVolumeSpeed;
        color = points.color;
        displayName = points.displayName;
        displayGrandparent = points.displayGrandparent;

        Awake();
    }

    public override void sendPointsInfo()
    {
        // Sends only when an owner is set and it is this client's player, so untouched objects
        // report nothing.
        if (LastPlayerID > int.MinValue && LastPlayerID == NetworkPlayer.MyInstance.photonView.ownerId)
        {
            base.sendPointsInfo();
        }
    }
}
