using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Core;
using GameSparks.Api.Responses;
using GameSparks.Api.Messages;

namespace TankIO
{
    public class VIPPurchaseInGameplayController : MonoBehaviour
    {
            public static VIPPurchaseInGameplayController instance;
            public int GetVipIdFromVipStoreId(string storeId) { return default(int); } // TODO(skeleton)
            public int GetVipExpiryDays(string storeId) { return default(int); } // TODO(skeleton)
            public void BuyVip(int vipId) { } // TODO(skeleton)
            public string GetVipStoreIdFromVipId(string vipId) { return default(string); } // TODO(skeleton)
    }
}
