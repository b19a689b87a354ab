// Stand-in for the Facebook SDK's Facebook.Unity.OGActionType.
namespace Facebook.Unity
{
    public enum OGActionType
    {
        ASKFOR
    }
}
