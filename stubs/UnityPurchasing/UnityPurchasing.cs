// Stand-in for Unity IAP's UnityEngine.Purchasing.UnityPurchasing: a store that answers unpaid.
// Initialize reports every product the builder added (no receipts) on the next frame; every
// purchase answers OnPurchaseFailed(PaymentDeclined) on the next frame, never ProcessPurchase.
namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Product[] products = new Product[builder.products.Count];
            for (int i = 0; i < products.Length; i++)
            {
                products[i] = new Product(builder.products[i], null);
            }
            StoreController controller = new StoreController(listener, new ProductCollection(products));
            EngineHost.Post(() => listener.OnInitialized(controller, new ExtensionProvider()));
        }

        class StoreController : IStoreController
        {
            readonly IStoreListener listener;

            internal StoreController(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product product)
            {
                EngineHost.Post(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
            }

            public void InitiatePurchase(string productId)
            {
                InitiatePurchase(products.WithID(productId));
            }
        }

        class ExtensionProvider : IExtensionProvider
        {
        }
    }
}
