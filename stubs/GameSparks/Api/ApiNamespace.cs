// Stand-in for the GameSparks SDK's namespace GameSparks.Api, which ShopInit.cs imports; nothing in it is used.
namespace GameSparks.Api
{
    internal static class ApiNamespace
    {
    }
}
