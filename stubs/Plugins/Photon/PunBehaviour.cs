// Stand-in for Photon PUN 1.x's Photon.PunBehaviour: the callbacks the game's scripts override (PUN sends them by name).
namespace Photon
{
	public class PunBehaviour : Photon.MonoBehaviour
	{
		public virtual void OnDisconnectedFromPhoton()
		{
		}

		public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
		{
		}
	}
}
