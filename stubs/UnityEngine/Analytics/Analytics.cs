// Stand-in for Unity's UnityEngine.Analytics.Analytics (records each custom event as a log line).
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName)
        {
            Debug.Log("Analytics.CustomEvent: " + customEventName);
            return AnalyticsResult.Ok;
        }

        /// <summary>
        /// Only logs and returns Ok, while Unity sends the event to its Analytics service.
        /// </summary>
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, object> pair in eventData)
            {
                pairs.Add(pair.Key + "=" + pair.Value);
            }
            Debug.Log("Analytics.CustomEvent: " + customEventName + " {" + string.Join(", ", pairs) + "}");
            return AnalyticsResult.Ok;
        }
    }
}
