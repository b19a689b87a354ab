// Stand-in for Unity IAP's enums in UnityEngine.Purchasing (the values the game and the stand-in use).
namespace UnityEngine.Purchasing
{
    public enum AndroidStore
    {
        GooglePlay
    }

    public enum FakeStoreUIMode
    {
        StandardUser
    }

    public enum ProductType
    {
        Consumable,
        Subscription
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }
}
