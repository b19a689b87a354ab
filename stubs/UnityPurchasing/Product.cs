// Stand-in for Unity IAP's UnityEngine.Purchasing.Product. Tests may build one, with a receipt,
// to drive ProcessPurchase; the store stand-in itself only makes products without receipts.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public Product(ProductDefinition definition, string receipt)
        {
            this.definition = definition;
            this.receipt = receipt;
            availableToPurchase = true;
            metadata = new ProductMetadata("$0.99", 0.99m, "USD");
        }

        public ProductDefinition definition { get; private set; }

        public bool availableToPurchase { get; private set; }

        public string receipt { get; private set; }

        public bool hasReceipt
        {
            get { return !string.IsNullOrEmpty(receipt); }
        }

        public ProductMetadata metadata { get; private set; }
    }
}
