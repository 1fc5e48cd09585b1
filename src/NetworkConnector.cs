/*
 * Keeps one persistent object that connects to the Photon cloud and retries after a delay when the
 * connection drops or fails. Photon's disconnect and failure callbacks call TryReconnect, which
 * restarts the ReconnectIn coroutine only while AutoReconnect is on and Disconnect has not been
 * called. The coroutine then calls Connect again. The static instance is shared by the Instance
 * getter, Awake and OnDestroy.
 */
using System.Collections;
using UnityEngine;
using Photon;

public class NetworkConnector : PunBehaviour
{
    public NetworkConnector()
    {
    }

    public static NetworkConnector Instance
    {
        get
        {
            // Finds an existing component in the scene or creates a new GameObject for it, and
            // keeps it across scene loads.
            if (instance == null)
            {
                instance = FindObjectOfType<NetworkConnector>();
                if (instance == null)
                {
                    instance = new GameObject("NetworkConnector").AddComponent<NetworkConnector>();
                }
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else
        {
            // A second copy destroys its own GameObject, so only the first registered instance
            // survives.
            if (instance != this)
            {
                Destroy(gameObject);
            }
        }
    }

    public void Connect(CloudRegionCode code = CloudRegionCode.none)
    {
        StaticHelpers.Log("Connect");
        // Clearing the flag lets later drops trigger reconnects again after a manual Disconnect.
        disconnected = false;
        if(code != CloudRegionCode.none)
        {
            PhotonNetwork.OverrideBestCloudServer(code);
        }

        // Skips the connection attempt when already connecting or connected, and in offline mode.
        if (PhotonNetwork.connectionState == ConnectionState.Disconnected && PhotonNetwork.offlineMode == false)
        {
            StaticHelpers.Log("Trying to connect to photon. Chosen region: " + code.ToString());
            PhotonNetwork.sendRate = MultiplayerConfigData.SendRate;
            PhotonNetwork.sendRateOnSerialize = MultiplayerConfigData.SendRate;
            PhotonNetwork.ConnectToBestCloudServer(MultiplayerConfigData.Version);
        }
    }

    public void Disconnect()
    {
        disconnected = true;
        PhotonNetwork.Disconnect();
        // Cancels any pending retry so a manual disconnect stays disconnected.
        StopCoroutine("ReconnectIn");
    }

    void TryReconnect()
    {
        StaticHelpers.Log("TryReconnect");
        // Stopping first means repeated failure callbacks restart one delay instead of running
        // several timers.
        StopCoroutine("ReconnectIn");
        if (AutoReconnect && !disconnected)
        {
            StaticHelpers.Log("TryReconnect starts coroutine");
            reconectStartTime = Time.realtimeSinceStartup;
            StartCoroutine("ReconnectIn");
        }
    }

    public bool AutoReconnect
    {
        get { return autoReconnect; }
        set 
        { 
            autoReconnect = value;
            if (autoReconnect && PhotonNetwork.connectionState == ConnectionState.Disconnected)
            {
                Connect();
            }
        }
    }

    IEnumerator ReconnectIn()
    {
        // Real time ignores Time.timeScale, e.g. a delay of 5 started at 10.0 connects on the
        // first frame at or after 15.0.
        while(Time.realtimeSinceStartup - reconectStartTime < MultiplayerConfigData.ReconnectDelay)
        {
            yield return null;
        }
        Connect();
    }

    void OnConnectedToPhoton()
    {
        StaticHelpers.Log("Connected to photon.");
    }

    void OnDisconnectedFromPhoton()
    {
        Debug.LogWarning("Disconnected from photon.");
        TryReconnect();
    }

    void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        Debug.LogWarning("Failed to connect to photon.");
        TryReconnect();
    }

    void OnConnectionFail(DisconnectCause cause)
    {
        Debug.LogWarning("Connection fail.");
        TryReconnect();
    }

    void OnJoinedLobby()
    {
        StaticHelpers.Log("Connected to lobby.");
    }

    void OnDestroy()
    {
        StaticHelpers.Log("Destroying NetworkConnector.");
        // Only the registered instance disconnects, so destroyed duplicates leave the connection
        // alone.
        if (instance == this)
        {
            PhotonNetwork.Disconnect();
            instance = null;
        }
    }

    private bool disconnected = false;
    bool autoReconnect = true;
    float reconectStartTime = 0;
    static NetworkConnector instance;
}
