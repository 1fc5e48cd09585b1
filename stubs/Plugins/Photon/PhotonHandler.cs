// Stand-in for Photon PUN 1.x's PhotonHandler: the kept object whose Update runs the client's service loop.
public class PhotonHandler : UnityEngine.MonoBehaviour
{
	void Update()
	{
		PhotonNetwork.Service();
	}
}
