// Stand-in for the AppsFlyer SDK: each event is kept in Events and logged.
using System.Collections.Generic;
using UnityEngine;

namespace AppsFlyerSDK
{
    public static class AppsFlyer
    {
        public static readonly List<KeyValuePair<string, string>> Events = new List<KeyValuePair<string, string>>();

        public static void sendEvent(string eventName, string value)
        {
            Events.Add(new KeyValuePair<string, string>(eventName, value));
            Debug.Log($"AppsFlyer {eventName}: {value}");
        }
    }
}
