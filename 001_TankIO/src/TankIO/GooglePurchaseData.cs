using System.Collections.Generic;
using Facebook.MiniJSON;
using UnityEngine;

namespace TankIO
{
    /// <summary>
    /// The Google Play purchase data and its signature, taken from a Unity IAP receipt:
    /// {"Store":"GooglePlay","TransactionID":"...","Payload":"{\"json\":\"...\",\"signature\":\"...\"}"}.
    /// The Payload is itself JSON, written as a string.
    /// </summary>
    public class GooglePurchaseData
    {
        // INAPP_PURCHASE_DATA and INAPP_DATA_SIGNATURE of the Play Store.
        public string inAppPurchaseData;
        public string inAppDataSignature;

        // A receipt of another store (or of a fake store) has no such payload: both stay null.
        public GooglePurchaseData(string receipt)
        {
            Dictionary<string, object> wrapper = Json.Deserialize(receipt) as Dictionary<string, object>;
            if (wrapper == null || !(wrapper.ContainsKey("Payload") && wrapper["Payload"] is string))
            {
                Debug.Log("Not a Google Play receipt: " + receipt);
                return;
            }
            Dictionary<string, object> details = Json.Deserialize((string)wrapper["Payload"]) as Dictionary<string, object>;
            if (details == null || !details.ContainsKey("json") || !details.ContainsKey("signature"))
            {
                Debug.Log("Not a Google Play receipt: " + receipt);
                return;
            }
            inAppPurchaseData = details["json"] as string;
            inAppDataSignature = details["signature"] as string;
        }
    }
}
