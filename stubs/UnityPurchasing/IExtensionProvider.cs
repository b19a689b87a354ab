// Stand-in for Unity IAP's UnityEngine.Purchasing.IExtensionProvider (passed to OnInitialized, nothing used).
namespace UnityEngine.Purchasing
{
    public interface IExtensionProvider
    {
    }
}
