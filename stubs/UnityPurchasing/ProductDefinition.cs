// Stand-in for Unity IAP's UnityEngine.Purchasing.ProductDefinition. Tests may build one.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
            : this(id, id, type)
        {
        }

        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }

        public string id { get; private set; }

        public string storeSpecificId { get; private set; }

        /// <summary>
        /// Internal here, whereas Unity's ProductDefinition.type is public.
        /// </summary>
        internal ProductType type { get; private set; }
    }
}
