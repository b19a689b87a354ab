// Stand-in for the Facebook SDK's Facebook.Unity.IResult (the members the game reads).
using System.Collections.Generic;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }

        string RawResult { get; }

        bool Cancelled { get; }

        IDictionary<string, object> ResultDictionary { get; }
    }
}
