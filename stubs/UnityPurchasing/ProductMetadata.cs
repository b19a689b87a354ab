// Stand-in for Unity IAP's UnityEngine.Purchasing.ProductMetadata (the store's price of a product).
namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Unlike Unity's, this carries no localizedTitle or localizedDescription.
    /// </summary>
    public class ProductMetadata
    {
        public ProductMetadata(string localizedPriceString, decimal localizedPrice, string isoCurrencyCode)
        {
            this.localizedPriceString = localizedPriceString;
            this.localizedPrice = localizedPrice;
            this.isoCurrencyCode = isoCurrencyCode;
        }

        public string localizedPriceString { get; private set; }

        public decimal localizedPrice { get; private set; }

        public string isoCurrencyCode { get; private set; }
    }
}
