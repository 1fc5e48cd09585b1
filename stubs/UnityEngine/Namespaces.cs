// Unity namespaces that the scripts import; the scripts use nothing of them but the name (the game has its own
// SceneManager), so each holds one plain type of Unity's so that the namespace exists.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
	}
}

namespace UnityEngine.SocialPlatforms
{
	public enum UserScope { }
}

namespace UnityEngine
{
	/// <summary>Unity 3's reachability API, as one script still reads it.</summary>
	public enum iPhoneNetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaWiFiNetwork }

	public static class iPhoneSettings
	{
		public static iPhoneNetworkReachability internetReachability
		{
			get { return (iPhoneNetworkReachability)(int)Application.internetReachability; }
		}
	}
}
