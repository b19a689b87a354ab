// Stand-in for Unity IAP's UnityEngine.Purchasing.IPurchasingModule (what ConfigurationBuilder.Instance takes).
namespace UnityEngine.Purchasing
{
    public interface IPurchasingModule
    {
    }
}
