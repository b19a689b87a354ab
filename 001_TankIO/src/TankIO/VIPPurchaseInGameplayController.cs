namespace TankIO
{
    // The VIP levels sold during a match: the same levels as the menu's shop, bought at once from the
    // battle scenes' VIP popup, without the menu's confirm popup.
    public class VIPPurchaseInGameplayController : VIPPurchaseController
    {
        public static new VIPPurchaseInGameplayController instance;

        void Awake()
        {
            instance = this;
        }

        // The store answers ShopInit.ProcessPurchase, which has the receipt validated.
        public void BuyVip(int vipId)
        {
            ShopInit.instance.BuyVipProduct(GetVipStoreIdFromVipId("Vip" + vipId));
        }
    }
}
