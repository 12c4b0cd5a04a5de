// Stand-in for the GameAnalytics SDK: a design event is printed instead of being sent.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName)
        {
            Debug.Log("[analytics] " + eventName);
        }
    }
}
