/*
 * Marks a spawn location. Its ID is its PhotonView's view id, and its Player is cleared when that
 * player's owner disconnects. In the editor it draws a yellow sphere of radius 1 and a 2.4-unit
 * line showing its facing.
 */
using UnityEngine;

[RequireComponent(typeof(PhotonView))]
public class NetworkSpawnPoint : Photon.PunBehaviour
{
    public NetworkPlayer Player;

    public int ID
    {
        get
        {
            return photonView.viewID;
        }
    }

    public override void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        if (Player != null && player.ID == Player.photonView.ownerId)
        {
            Player = null;
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, 1);
        Gizmos.DrawLine(transform.position, transform.position + transform.forward * 2.4f);
    }
}
