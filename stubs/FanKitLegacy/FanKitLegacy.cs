// Stand-in for the FanKitLegacy library (namespace FanKitLegacy): imported by the game, nothing used.
namespace FanKitLegacy
{
    public class FanKitLegacy
    {
    }
}
