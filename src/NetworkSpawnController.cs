/*
 * Manages the scene's spawn points, collected once in Awake. The owner of this PhotonView can
 * redistribute all players over the points. Any client can ask for a random free point or look one
 * up by its id, which is the point's view id.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(PhotonView))]
public class NetworkSpawnController : Photon.PunBehaviour
{
    private NetworkPlayerList networkPlayerList;
    private NetworkSpawnPoint[] spawnPoints;

    void Awake()
    {
        networkPlayerList = FindObjectOfType<NetworkPlayerList>();
        spawnPoints = FindObjectsOfType<NetworkSpawnPoint>();
    }

    /// <summary>
    /// Points are drawn without replacement, so players get distinct points as long as there are
    /// enough points.
    /// </summary>
    public void ResetPlayersToRandomSpawnPoints(bool teleport)
    {
        if (!photonView.isMine)
        {
            return;
        }

        List<NetworkSpawnPoint> tempSpawnPoints = new List<NetworkSpawnPoint>();

        foreach (NetworkSpawnPoint spawnPoint in spawnPoints)
        {
            tempSpawnPoints.Add(spawnPoint);
            // Every occupant is cleared here and this method sets none, so afterwards
            // GetRandomSpawnPoint treats all points as free.
            spawnPoint.Player = null;
        }
        NetworkPlayer[] playerList = FindObjectsOfType<NetworkPlayer>();
        foreach (NetworkPlayer player in playerList)
        {
            NetworkSpawnPoint spawnPoint = tempSpawnPoints[Random.Range(0, tempSpawnPoints.Count)];
            player.SpawnPointID = spawnPoint.ID;

            if (teleport)
            {
                player.ResetPlayerToSpawnPoint(spawnPoint.ID, true);
            }

            tempSpawnPoints.Remove(spawnPoint);
        }
    }

    public NetworkSpawnPoint GetRandomSpawnPoint()
    {
        List<NetworkSpawnPoint> tempSpawnPoints = new List<NetworkSpawnPoint>();

        foreach (NetworkSpawnPoint spawnPoint in spawnPoints)
        {
            if (spawnPoint.Player == null)
            {
                tempSpawnPoints.Add(spawnPoint);
            }
        }

        // Points without a Player are preferred; when all are taken, the method falls back to any
        // point, which may already be occupied.
        if (tempSpawnPoints.Count > 0)
        {
            return tempSpawnPoints[Random.Range(0, tempSpawnPoints.Count)];
        }

        return spawnPoints[Random.Range(0, spawnPoints.Length)];
    }

    public NetworkSpawnPoint GetSpawnPointByID(int spawnPointID)
    {
        foreach (NetworkSpawnPoint spawnPoint in spawnPoints)
        {
            if (spawnPoint.ID == spawnPointID)
            {
                return spawnPoint;
            }
        }

        // Null is returned when no point has that view id.
        return null;
    }
}
