using System;
using System.Text.Json;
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
            try
            {
                using (JsonDocument wrapper = JsonDocument.Parse(receipt))
                {
                    string payload = wrapper.RootElement.GetProperty("Payload").GetString();
                    using (JsonDocument details = JsonDocument.Parse(payload))
                    {
                        string data = details.RootElement.GetProperty("json").GetString();
                        string signature = details.RootElement.GetProperty("signature").GetString();
                        inAppPurchaseData = data;
                        inAppDataSignature = signature;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.Log("Not a Google Play receipt: " + e.Message);
            }
        }
    }
}
