// The events the battle buttons share with the server; the skill buttons import this namespace.
namespace TankIO.ClientServerEvents
{
    internal static class ClientServerEvent
    {
    }
}
