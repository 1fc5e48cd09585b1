/*
 * Small helpers: a double lerp with no clamping, the current Photon cloud region as text, and the
 * stored player nickname with "Player" as the default.
 */
using UnityEngine;
using System.Text;

public static class NetworkUtils {
	
	public static string NO_PHOTON_CONNECTION_ERROR = "No connection with Photon servers";
	
	/// <summary>
	/// No clamping: Lerp(10, 20, 0.25f) gives 12.5, and a time of 2 gives 30.
	/// </summary>
	public static double Lerp( double x, double y, float time )
	{
		return ( y - x ) * time + x;	
	}
		
	public static string CurrentRegion
	{
		get
		{
			return PhotonNetwork.networkingPeer.CloudRegion.ToString();
		}

	}

	public static string Nickname
	{
		get{ return PlayerPrefs.GetString( "PlayerNickname", "Player" );	}
		
	}
}
