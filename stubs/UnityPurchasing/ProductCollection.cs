// Stand-in for Unity IAP's UnityEngine.Purchasing.ProductCollection: the products the store knows.
namespace UnityEngine.Purchasing
{
    public class ProductCollection
    {
        internal ProductCollection(Product[] products)
        {
            all = products;
        }

        public Product[] all { get; private set; }

        // Null when no product has that id (or store-specific id).
        public Product WithID(string id)
        {
            foreach (Product product in all)
            {
                if (product.definition.id == id || product.definition.storeSpecificId == id)
                {
                    return product;
                }
            }
            return null;
        }
    }
}
