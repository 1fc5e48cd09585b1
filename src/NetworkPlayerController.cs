/*
 * Synchronises a player's rigidbody by snapshot interpolation. The owner records position,
 * rotation and velocities every 0.05 s into syncQueue and drains the queue into the stream on each
 * serialization. Receivers shift each timestamp by timeOffset, which estimates transport delay
 * plus 0.1 s, and queue the snapshots. In Update they step a pair, data1 and data2, to bracket the
 * current network time, interpolate between them, and ease the rigidbody toward the result. The
 * same queue is the outgoing buffer on the owner and the incoming buffer on other clients.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(PhotonView))]
public class NetworkPlayerController : Photon.PunBehaviour
{
    /// <summary>
    /// This extra lag in seconds is added to the measured delay, keeping playback behind the newest
    /// received snapshot.
    /// </summary>
    private const double ADDED_OFFSET = 0.1d;
    private const float SNAPSHOT_PERIOD = 0.05f;
    private const int MAX_SNAPSHOTS_PER_SYNC = 5;

    private Transform playerTransform;
    private Rigidbody playerRigidbody;
    private double timeOffset = ADDED_OFFSET;
    private double delay;
    private Queue<NetworkPlayerSyncData> syncQueue = new Queue<NetworkPlayerSyncData>();
    private NetworkPlayerSyncData data1;
    private NetworkPlayerSyncData data2;
    private Vector3 targetPosition = Vector3.zero;
    private Quaternion targetRotation = Quaternion.identity;
    private float lastSnapshotTime;
    private float time;

    void Awake()
    {
        playerTransform = GetComponent<Transform>();
        playerRigidbody = GetComponent<Rigidbody>();
        targetPosition = playerTransform.position;
        targetRotation = playerTransform.rotation;
    }

    void Start()
    {
        photonView.ObservedComponents.Add(this);
    }

    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            // The count goes first, and the send time only when there is data, so the reader knows
            // how many fields follow.
            stream.SendNext(syncQueue.Count);
            if (syncQueue.Count > 0)
            {
                stream.SendNext(PhotonNetwork.time);
                while (syncQueue.Count > 0)
                {
                    NetworkPlayerSyncData syncData = syncQueue.Dequeue();
                    stream.SendNext(syncData.Timestamp);
                    stream.SendNext(syncData.Position);
                    stream.SendNext(syncData.Rotation);
                    stream.SendNext(syncData.Velocity);
                    stream.SendNext(syncData.AngularVelocity);
                }
            }     
        }
        else
        {
            int count = (int)stream.ReceiveNext();
            if (count > 0)
            {
                // This is the measured one-way delay plus ADDED_OFFSET, capped at 1 s. Example: a
                // snapshot sent at 100.00 and read at 100.08 gives 0.18. timeOffset jumps up at
                // once when the delay exceeds it, while Update lets it sink back only slowly.
                delay = PhotonNetwork.time - (double)stream.ReceiveNext() + ADDED_OFFSET;
                if (delay > 1d)
                {
                    delay = 1d;
                }
                if (delay > timeOffset)
                {
                    timeOffset = delay;
                }
                for (int i = 0; i < count; i++)
                {
                    NetworkPlayerSyncData syncData = new NetworkPlayerSyncData();
                    // This is the playback time on this client. With an offset of 0.18, a snapshot
                    // taken at 100.00 is reached when network time is 100.18.
                    syncData.Timestamp = (double)stream.ReceiveNext() + timeOffset;
                    syncData.Position = (Vector3)stream.ReceiveNext();
                    syncData.Rotation = (Quaternion)stream.ReceiveNext();
                    syncData.Velocity = (Vector3)stream.ReceiveNext();
                    syncData.AngularVelocity = (Vector3)stream.ReceiveNext();

                    // Every snapshot's fields are read to keep the stream aligned, but at most
                    // MAX_SNAPSHOTS_PER_SYNC are kept.
                    if (i < MAX_SNAPSHOTS_PER_SYNC)
                    {
                        syncQueue.Enqueue(syncData);
                    }
                }
            }
        }
    }

    void Update()
    {
        // timeOffset moves toward the latest delay by Time.deltaTime * 0.1 of the gap each frame,
        // so the lag shrinks gradually. This also runs on the owner, but the value is only used
        // when receiving.
        timeOffset = NetworkUtils.Lerp(timeOffset, delay, Time.deltaTime * 0.1f);

        if (photonView.isMine)
        {
            if (Time.realtimeSinceStartup - lastSnapshotTime > SNAPSHOT_PERIOD)
            {
                lastSnapshotTime = Time.realtimeSinceStartup;
                AddSnapshot();
                // Dropping the oldest snapshot caps the pending queue at MAX_SNAPSHOTS_PER_SYNC
                // when serialization falls behind.
                if (syncQueue.Count > MAX_SNAPSHOTS_PER_SYNC)
                {
                    syncQueue.Dequeue();
                }
            }
        }
        else
        {
            RefreshQueue();
            if (data1 != null && data2 != null)
            {
                InterpolateSnapshots();
            }

            // The rigidbody eases toward the interpolated pose at Time.deltaTime * 10 per frame
            // instead of jumping to it.
            playerRigidbody.position = Vector3.Lerp(playerRigidbody.position, targetPosition, Time.deltaTime * 10f);
            playerRigidbody.rotation = Quaternion.Slerp(playerRigidbody.rotation, targetRotation, Time.deltaTime * 10f);
        }
    }

    private void InterpolateSnapshots()
    {
        // This is the fraction of the way from data1 to data2 at the current network time.
        // Example: timestamps 10.00 and 10.05 at time 10.025 give 0.5. Lerp and Slerp clamp it to
        // 0..1, so past data2 the pose holds at data2.
        time = (float)((PhotonNetwork.time - data1.Timestamp) / (data2.Timestamp - data1.Timestamp));
        targetPosition = Vector3.Lerp(data1.Position, data2.Position, time);
        targetRotation = Quaternion.Slerp(data1.Rotation, data2.Rotation, time);
        playerRigidbody.velocity = Vector3.Lerp(data1.Velocity, data2.Velocity, time);
        playerRigidbody.angularVelocity = Vector3.Lerp(data1.AngularVelocity, data2.AngularVelocity, time);
    }

    private void RefreshQueue()
    {
        // The loop advances while snapshots are queued and the pair is unset, out of order, or
        // already behind network time. After the first step data1 is still null, so the loop takes
        // a second snapshot if one is queued.
        while (syncQueue.Count > 0 && (data1 == null || data1.Timestamp > data2.Timestamp || PhotonNetwork.time > data2.Timestamp))
        {
            data1 = data2;
            data2 = syncQueue.Dequeue();
        }
    }

    private void AddSnapshot()
    {
        NetworkPlayerSyncData playerSyncData = new NetworkPlayerSyncData();
        playerSyncData.Timestamp = PhotonNetwork.time;
        playerSyncData.Position = playerRigidbody.position;
        playerSyncData.Rotation = playerRigidbody.rotation;
        playerSyncData.Velocity = playerRigidbody.velocity;
        playerSyncData.AngularVelocity = playerRigidbody.angularVelocity;

        syncQueue.Enqueue(playerSyncData);
    }
}
