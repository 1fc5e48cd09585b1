using UnityEngine;

/// <summary>
/// The Photon regions offered to the player, as the comma-separated region codes that remote
/// config sends ("multiplayer_regionFlag").
/// </summary>
public static class NetworkRegionManager
{
	private static string availableRegions = "eu,us,asia,jp,au";

	public static string GetAvailableRegions()
	{
		return availableRegions;
	}

	public static void SetAvailableRegions(string regions)
	{
		availableRegions = regions;
	}
}
