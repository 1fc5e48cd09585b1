/*
 * Base behaviour that exposes the GameObject's PhotonView. photonView calls PhotonView.Get on
 * every access instead of caching it, and networkView returns the same view after logging a
 * warning.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Photon;
using UnityEngine;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView
        {
            get
            {
                return PhotonView.Get(this);
            }
        }

        public PhotonView networkView
        {
            get
            {
                UnityEngine.Debug.LogWarning("Why are you still using networkView? should be PhotonView?");
                return PhotonView.Get(this);
            }
        }

    }
}
