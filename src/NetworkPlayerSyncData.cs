/*
 * Holds one rigidbody snapshot exchanged by NetworkPlayerController: network timestamp, pose and
 * velocities.
 */
using UnityEngine;

public class NetworkPlayerSyncData
{
    public double Timestamp;
    public Vector3 Position;
    public Quaternion Rotation;
    public Vector3 Velocity;
    public Vector3 AngularVelocity;
}
