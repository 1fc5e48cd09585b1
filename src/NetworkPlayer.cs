/*
 * Represents one player across the network. Awake caches scene controllers, registers with
 * NetworkPlayerList and adds itself to the observed components so that OnPhotonSerializeView
 * streams score, spawn point, nickname and ping. Start stores the locally owned player as
 * MyInstance, which other code uses to read the local owner id. Respawning goes through an RPC to
 * every client. Each client updates the spawn point assignment, but only the owner moves the body
 * and resets its motion.
 */
using UnityEngine;

[RequireComponent(typeof(PhotonView))]
public class NetworkPlayer : Photon.PunBehaviour
{
    #region Variables

    /// <summary>
    /// Static, so MyInstance holds the last locally owned player to run Start, and stays null until
    /// that happens.
    /// </summary>
    private static NetworkPlayer myInstance;

    [HideInInspector]
    public PhotonView photonView;


    public int Score;

    public string nickname;
    #endregion

    private Renderer crownRenderer;
    public float avgPing;


    #region Spawn vars

    private int spawnPointID;

    private NetworkSpawnPoint spawnPoint;
    private NetworkSpawnController spawnPointsController;
    private NetworkPlayerList playerList;
    #endregion

    private TextMesh nicknameMesh;

    private NetworkLerp lerpSync;


    private MovementController moveController;

    #region Private and inherit functions
    void Awake()
    {
        moveController = (MovementController)FindObjectOfType(typeof(MovementController));
        lerpSync = GetComponent<NetworkLerp>();
        photonView = base.photonView;
        // Without this line, the serialize callback would not be called for this view.
        photonView.ObservedComponents.Add(this);

        spawnPointsController = (NetworkSpawnController)FindObjectOfType(typeof(NetworkSpawnController));

        playerList = (NetworkPlayerList)FindObjectOfType(typeof(NetworkPlayerList));
        playerList.RegisterNetworkPlayer(this);

        // Expects a child named Nickname with a TextMesh, whose first child holds the crown
        // Renderer; if either is missing, this line fails.
        nicknameMesh = transform.FindChild("Nickname").GetComponent<TextMesh>();
        crownRenderer = nicknameMesh.transform.GetChild(0).GetComponent<Renderer>();
        crownRenderer.enabled = false;
    }

    void Start()
    {
        if (photonView.isMine)
        {
            myInstance = this;
            Nickname = PhotonNetwork.playerName;
        }
    }

    #region Public functions and variables
    public static NetworkPlayer MyInstance
    {
        get
        {
            return myInstance;
        }
    }

    /// <summary>
    /// The read order must match the write order exactly (score, spawn point, nickname, ping), and
    /// the casts assume those types.
    /// </summary>
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        //syncronizing spawn point, score, nickname and ping

        if (stream.isWriting)
        {
            //write score
            stream.SendNext(Score);

            //write spawn point
            stream.SendNext(SpawnPointID);

            //write player name
            stream.SendNext(Nickname);
            //write player avg ping
            stream.SendNext(avgPing);
        }
        else
        {
            //read score
            Score = (int)stream.ReceiveNext();

            //read spawn point
            SpawnPointID = (int)stream.ReceiveNext();

            //read player name
            Nickname = (string)stream.ReceiveNext();
            //read player avg ping
            avgPing = (float)stream.ReceiveNext();
        }
    }

    public int SpawnPointID
    {
        get
        {
            return spawnPointID;
        }
        set
        {

            // Zero, negative or unchanged IDs are ignored, so an ID of 0 cannot clear the
            // assignment.
            if (value > 0 && value != spawnPointID)
            {
                // Frees the previous spawn point only if it still points at this player, leaving
                // alone one that another player has taken.
                if (spawnPoint && spawnPoint.Player == this)
                {
                    spawnPoint.Player = null;
                }
                spawnPointID = value;
                spawnPoint = spawnPointsController.GetSpawnPointByID(spawnPointID);
                spawnPoint.Player = this;
            }
        }
    }

    public string Nickname
    {
        get
        {
            return nickname;
        }
        set
        {
            // Writing the mesh only on change avoids rewriting it on every serialization read.
            if (nickname != value)
            {
                nicknameMesh.text = value;
                nickname = value;
            }
        }
    }

    #endregion
    #endregion

    // ResetPlayerToSpawnPoint is the networked remote method executed in all clients when a player respawn
    public void ResetPlayerToSpawnPoint(int spawnPointID, bool resetScore)
    {
        // PhotonTargets.All runs the reset on every client, including the caller.
        photonView.RPC("resetPlayerToSpawnPoint", PhotonTargets.All, new object[2] { spawnPointID, resetScore });
    }

    [PunRPC]
    void resetPlayerToSpawnPoint(int spawnPointID, bool resetScore)
    {
        // Every client updates which spawn point this player holds, and the owner block below
        // relies on spawnPoint being set by this line.
        SpawnPointID = spawnPointID;
        if (photonView.isMine)
        {
            if (resetScore)
            {
                Score = 0;
            }

            // Position and rotation are set on the rigidbody directly.
            rigidbody.position = spawnPoint.transform.position;
            rigidbody.rotation = spawnPoint.transform.rotation;

            // Reset the state and abilities
            if(MoveState.Instance.isClimbing)
            {
                moveController.walkController.endClimb();
            }

            moveController.endMove(Vector2.zero);

            // Velocities are cleared only on a non-kinematic body.
            if (!rigidbody.isKinematic)
            {
                rigidbody.velocity = Vector3.zero;
                rigidbody.angularVelocity = Vector3.zero;
            }

            if (lerpSync != null)
            {
                lerpSync.initialSync = true;
            }
        }
    }

    public override void OnDisconnectedFromPhoton()
    {
        // Removes only remote players' objects when the connection drops, so the local player's
        // object stays.
        if (tag == "OtherPlayer")
        {
            StaticHelpers.Log("Destroying other player's cat.");
            DestroyImmediate(gameObject);
        }
    }

    public void showCrown(bool show)
    {
        crownRenderer.enabled = show;
    }
}
