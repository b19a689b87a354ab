// Stand-in for the Facebook SDK's Facebook.Unity.IGraphResult (a Graph API answer).
namespace Facebook.Unity
{
    public interface IGraphResult : IResult
    {
    }
}
