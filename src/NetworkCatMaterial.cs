/*
 * Keeps a cat's renderer material in step across clients. On Start the owning client asks the
 * manager for a material. The master picks an id and sends it by RPC to the owner, which applies
 * it through MaterialID. The owner then streams the id to the other clients in
 * OnPhotonSerializeView, where the same setter applies it.
 */
using UnityEngine;

[RequireComponent(typeof(PhotonView))]
public class NetworkCatMaterial : Photon.PunBehaviour
{
    public Renderer renderer;
    public int materialID = -1;
    private PhotonView photonView;
    private NetworkCatMaterialManager networkCatMaterialManager;

    void Awake()
    {
        photonView = base.photonView;
        // The script adds itself to the observed list at most once, so that OnPhotonSerializeView
        // is called for it.
        if(photonView.ObservedComponents.IndexOf(this) < 0)
            photonView.ObservedComponents.Add(this);
        networkCatMaterialManager = FindObjectOfType<NetworkCatMaterialManager>();
    }

    void Start()
    {
        networkCatMaterialManager.RegisterCatMaterialScript(this);
        if(photonView.isMine)
        {
            networkCatMaterialManager.RequestMaterial(photonView.ownerId);
        }
    }

    void OnDestroy()
    {
        networkCatMaterialManager.UnregisterCatMaterialScript(this);
    }

    public void NetworkSetMaterial(int materialID)
    {
        // The RPC goes only to the owner; other clients get the id from the owner's serialized
        // stream.
        photonView.RPC("setMaterial", photonView.owner, materialID);
    }

    [PunRPC]
    void setMaterial(int materialID)
    {
        MaterialID = materialID;
    }

    public int MaterialID
    {
        get
        {
            return materialID;
        }

        set
        {
            // Only a changed id touches the renderer, and the -1 default means the first real id
            // is always applied.
            if(materialID != value)
            {
                renderer.material = networkCatMaterialManager.GetMaterialByID(value);
                materialID = value;
            }
        }
    }

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(MaterialID);
        }
        else
        {
            MaterialID = (int)stream.ReceiveNext();
        }
    }
}
