// Stand-in for Unity IAP's UnityEngine.Purchasing.PurchaseEventArgs. Tests may build one around a product.
namespace UnityEngine.Purchasing
{
    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }
}
