// Stand-in for Unity IAP's UnityEngine.Purchasing.IGooglePlayConfiguration.
namespace UnityEngine.Purchasing
{
    public interface IGooglePlayConfiguration
    {
        void SetPublicKey(string key);
    }
}
