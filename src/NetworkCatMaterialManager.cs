/*
 * Hands out distinct cat materials. Each NetworkCatMaterial registers itself here, and an owner's
 * request is forwarded by RPC to the master client. The master drops from the list of indices
 * every id in use or already assigned to a registered script. It then picks a random remaining id
 * and sends it to the requesting player's cat. Assigned ids are recorded, so requests that arrive
 * before a chosen id has been applied cannot get the same material.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(PhotonView))]
public class NetworkCatMaterialManager : Photon.PunBehaviour
{
    private PhotonView photonView;
    private NetworkPlayerList playerList;
    public List<Material> CatMaterials = new List<Material>();

    List<NetworkCatMaterial> networkCatMaterials = new List<NetworkCatMaterial>();
    /// <summary>
    /// Holds the ids the master has chosen, which may not be applied yet, keyed by script; a
    /// script's entry is removed when it unregisters.
    /// </summary>
    Dictionary<NetworkCatMaterial, int> assignedMaterialIDs = new Dictionary<NetworkCatMaterial, int>();

    void Awake()
    {
        photonView = base.photonView;
        playerList = FindObjectOfType<NetworkPlayerList>();
    }

    public void RegisterCatMaterialScript(NetworkCatMaterial script)
    {
        networkCatMaterials.Add(script);
    }

    public void UnregisterCatMaterialScript(NetworkCatMaterial script)
    {
        networkCatMaterials.Remove(script);
        assignedMaterialIDs.Remove(script);
    }

    public void RequestMaterial(int playerID)
    {
        photonView.RPC("requestMaterial", PhotonTargets.MasterClient, playerID);
    }

    [PunRPC]
    void requestMaterial(int playerID)
    {
        // Free ids are indices into CatMaterials that no registered script uses or has been assigned. Example: with 4
        // materials and 0 and 2 in use, it picks 1 or 3.
        List<int> freeMaterialIDs = new List<int>();

        for(int i=0; i<CatMaterials.Count; i++)
        {
            freeMaterialIDs.Add(i);
        }

        foreach(NetworkCatMaterial material in networkCatMaterials)
        {
            freeMaterialIDs.Remove(material.MaterialID);
            int assignedID;
            if(assignedMaterialIDs.TryGetValue(material, out assignedID))
            {
                freeMaterialIDs.Remove(assignedID);
            }
        }

        // When every material is taken, nothing is sent and the requester keeps its current id.
        if(freeMaterialIDs.Count > 0)
        {
            NetworkCatMaterial target = playerList.GetNetworkPlayerByID(playerID).GetComponent<NetworkCatMaterial>();
            // Random.Range with ints excludes the upper bound, so the result is always a valid
            // index.
            int newID = freeMaterialIDs[Random.Range(0, freeMaterialIDs.Count)];
            assignedMaterialIDs[target] = newID;
            target.NetworkSetMaterial(newID);
        }
    }

    public Material GetMaterialByID(int id)
    {
        return CatMaterials[id];
    }
}
