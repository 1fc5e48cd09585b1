/*
 * Smooths a networked transform. The owner writes position and rotation on each serialization.
 * Other clients store these as a target, snap to the first one received, and then move toward the
 * target in Update. They also snap whenever the gap grows too large.
 */
using UnityEngine;

public class NetworkLerp : Photon.MonoBehaviour
{
    public float LerpSpeed = 5.0f;

    private float lastUpdateTime;
    private Transform _transform;
    private Vector3 correctPosition = Vector3.zero;
    private Quaternion correctRotation = Quaternion.identity;
    public bool initialSync = true;
    /// <summary>
    /// This is compared with the squared distance, so 30 allows a gap of about 5.5 units before
    /// snapping.
    /// </summary>
    public float maxSquareMagnitude = 30.0f;

    void Awake()
    {
        _transform = transform;

        correctPosition = _transform.position;
        correctRotation = _transform.rotation;
    }

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(_transform.position);
            stream.SendNext(_transform.rotation);
        }
        else
        {
            correctPosition = (Vector3)stream.ReceiveNext();
            correctRotation = (Quaternion)stream.ReceiveNext();
            lastUpdateTime = Time.time;

            if (initialSync)
            {
                _transform.position = correctPosition;
                _transform.rotation = correctRotation;
                initialSync = false;
            }
        }
    }

    public void Update()
    {
        if (!photonView.isMine)
        {
            if ((_transform.position - correctPosition).sqrMagnitude > maxSquareMagnitude)
            {
                _transform.position = correctPosition;
                _transform.rotation = correctRotation;
            }

            // The factor grows with the time since the last packet. With LerpSpeed 5 it is 0.5
            // after 0.1 s and reaches 1 at 0.2 s, where Lerp clamps and lands exactly on the
            // target.
            _transform.position = Vector3.Lerp(_transform.position, correctPosition, (Time.time - lastUpdateTime) * LerpSpeed);
            _transform.rotation = Quaternion.Lerp(_transform.rotation, correctRotation, (Time.time - lastUpdateTime) * LerpSpeed);
        }
    }
}
