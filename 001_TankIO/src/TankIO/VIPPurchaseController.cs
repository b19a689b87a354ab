using System;
using System.Collections.Generic;
using UnityEngine;

namespace TankIO
{
    // The VIP levels sold in the menu's shop: their store products and how many days each lasts.
    // Level n (from 1) is element n - 1; callers name a level "Vip" or "vip" plus its number.
    public class VIPPurchaseController : MonoBehaviour
    {
        public static VIPPurchaseController instance;

        public string[] vipStoreIds = new string[]
        {
            "com.quarito.tank.diep.io.vip1",
            "com.quarito.tank.diep.io.vip2",
            "com.quarito.tank.diep.io.vip3"
        };
        public int[] vipExpiryDays = new int[] { 30, 30, 30 };

        void Awake()
        {
            instance = this;
        }

        public List<string> GetListProductStoreId()
        {
            return new List<string>(vipStoreIds);
        }

        // The VIP level of a store product, 0 if it is none.
        public int GetVipIdFromVipStoreId(string storeId)
        {
            return Array.IndexOf(vipStoreIds, storeId) + 1;
        }

        // vipName: the level's name, e.g. "vip2"; 0 days for an unknown level.
        public int GetVipExpiryDays(string vipName)
        {
            int vipId = GetVipIdFromName(vipName);
            if (vipId < 1 || vipId > vipExpiryDays.Length)
            {
                return 0;
            }
            return vipExpiryDays[vipId - 1];
        }

        // vipId: the level's name, e.g. "Vip2"; empty for an unknown level.
        public string GetVipStoreIdFromVipId(string vipId)
        {
            int id = GetVipIdFromName(vipId);
            if (id < 1 || id > vipStoreIds.Length)
            {
                return string.Empty;
            }
            return vipStoreIds[id - 1];
        }

        private int GetVipIdFromName(string vipName)
        {
            int id;
            int.TryParse(vipName.Substring(3), out id);
            return id;
        }
    }
}
