using System;
using UnityEngine;

namespace TankIO
{
    // The VIP levels sold during a match (the battle scenes' VIP popup buys at once, without the
    // menu's confirm popup). Level n (from 1) is element n - 1; callers name a level "Vip" or "vip"
    // plus its number.
    public class VIPPurchaseInGameplayController : MonoBehaviour
    {
        public static VIPPurchaseInGameplayController instance;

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

        // The store answers ShopInit.ProcessPurchase, which has the receipt validated.
        public void BuyVip(int vipId)
        {
            ShopInit.instance.BuyVipProduct(GetVipStoreIdFromVipId("Vip" + vipId));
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
