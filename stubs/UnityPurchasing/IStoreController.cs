// Stand-in for Unity IAP's UnityEngine.Purchasing.IStoreController.
namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Unity's interface also has ConfirmPendingPurchase.
    /// </summary>
    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(Product product);

        void InitiatePurchase(string productId);
    }
}
