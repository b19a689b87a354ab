// Stand-in for the Facebook SDK's delegates (Facebook.Unity.InitDelegate, HideUnityDelegate, FacebookDelegate<T>).
namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;
}
