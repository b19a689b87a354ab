// Stand-in for Unity IAP's UnityEngine.Purchasing.StandardPurchasingModule.
namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule : IPurchasingModule
    {
        StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }

        public FakeStoreUIMode useFakeStoreUIMode { get; set; }

        public AndroidStore androidStore
        {
            // Fixed at GooglePlay here, whereas Unity reads the configured Android store.
            get { return AndroidStore.GooglePlay; }
        }
    }
}
