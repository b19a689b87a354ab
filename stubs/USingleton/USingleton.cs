// Stand-in for the USingleton library (namespace USingleton): imported by the game, nothing used.
namespace USingleton
{
    public class USingleton
    {
    }
}
