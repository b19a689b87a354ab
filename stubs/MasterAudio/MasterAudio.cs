// Stand-in for the MasterAudio plugin (namespace DarkTonic.MasterAudio): imported by the game, nothing used.
namespace DarkTonic.MasterAudio
{
    public class MasterAudio
    {
    }
}
