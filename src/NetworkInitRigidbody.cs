/*
 * Sends this rigidbody's position and rotation from the owner to the other clients whenever a
 * player joins. Each receiving copy applies the values only once.
 */
using Photon;
using UnityEngine;

/// <summary>
/// Guarantees the PhotonView that Awake and the RPCs rely on.
/// </summary>
[RequireComponent(typeof(PhotonView))]
public class NetworkInitRigidbody : PunBehaviour
{
    private Rigidbody myRigidbody;
    private PhotonView photonView;
    private bool initialized;

    private void Awake()
    {
        this.myRigidbody = this.GetComponent<Rigidbody>();
        this.photonView = base.photonView;
    }

    private void OnPhotonPlayerConnected(PhotonPlayer player)
    {
        // Only the owner holds the authoritative pose, so only it sends.
        if (this.photonView.isMine)
        {
            this.Initialize(this.myRigidbody.position, this.myRigidbody.rotation);
        }
    }

    public void Initialize(Vector3 position, Quaternion rotation)
    {
        // Goes to every other client; those already initialized ignore it, so in effect only
        // newcomers apply it.
        this.photonView.RPC("initialize", PhotonTargets.Others, position, rotation);
    }

    [PunRPC]
    private void initialize(Vector3 position, Quaternion rotation)
    {
        // Later sends, triggered by each further join, must not overwrite a pose already set.
        if (this.initialized)
        {
            return;
        }

        this.myRigidbody.position = position;
        this.myRigidbody.rotation = rotation;

        this.initialized = true;
    }
}
