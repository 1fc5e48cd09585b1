// Stand-in for the GameAnalytics SDK's GameAnalytics component: src only looks it up in the scene; nothing is sent.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public class GameAnalytics : MonoBehaviour
	{
	}
}
