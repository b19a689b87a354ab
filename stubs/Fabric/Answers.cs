// Stand-in for the Fabric Answers SDK's Fabric.Answers.Answers: each event is recorded as one
// Debug.Log line naming the event and its attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace Fabric.Answers
{
    public class Answers
    {
        public static void LogPurchase(decimal? price = null, string currency = null, bool? success = null, string itemName = null, string itemType = null, string itemId = null, Dictionary<string, object> customAttributes = null)
        {
            Record("Purchase", customAttributes, "price", price, "currency", currency, "success", success, "itemName", itemName, "itemType", itemType, "itemId", itemId);
        }

        public static void LogCustom(string eventName, Dictionary<string, object> customAttributes = null)
        {
            // The event is logged under the name Custom, with eventName as one of its attributes,
            // whereas the SDK records a custom event under eventName itself.
            Record("Custom", customAttributes, "eventName", eventName);
        }

        public static void LogInvite(string method = null, Dictionary<string, object> customAttributes = null)
        {
            Record("Invite", customAttributes, "method", method);
        }

        public static void LogShare(string method = null, string contentName = null, string contentType = null, string contentId = null, Dictionary<string, object> customAttributes = null)
        {
            Record("Share", customAttributes, "method", method, "contentName", contentName, "contentType", contentType, "contentId", contentId);
        }

        public static void LogLogin(string method = null, bool? success = null, Dictionary<string, object> customAttributes = null)
        {
            Record("Login", customAttributes, "method", method, "success", success);
        }

        public static void LogLevelStart(string level = null, Dictionary<string, object> customAttributes = null)
        {
            Record("LevelStart", customAttributes, "level", level);
        }

        // "Answers Purchase: price=0.99, currency=USD, ... {Battle number=3, ...}": the set arguments
        // (name, value pairs), then the custom attributes in braces.
        static void Record(string eventName, Dictionary<string, object> customAttributes, params object[] namesAndValues)
        {
            StringBuilder line = new StringBuilder("Answers " + eventName + ":");
            string separator = " ";
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                if (namesAndValues[i + 1] != null)
                {
                    line.Append(separator).Append(namesAndValues[i]).Append('=').Append(Convert.ToString(namesAndValues[i + 1], CultureInfo.InvariantCulture));
                    separator = ", ";
                }
            }
            if (customAttributes != null)
            {
                line.Append(separator).Append('{');
                string inner = "";
                foreach (KeyValuePair<string, object> pair in customAttributes)
                {
                    line.Append(inner).Append(pair.Key).Append('=').Append(Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
                    inner = ", ";
                }
                line.Append('}');
            }
            // This log line is the stub's only effect, while the Fabric SDK sends each event to
            // the Answers service.
            Debug.Log(line.ToString());
        }
    }
}
