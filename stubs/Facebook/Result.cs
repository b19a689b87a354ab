// Stand-in plumbing for the Facebook SDK's results: one answer for every result interface the game uses.
using System.Collections.Generic;
using Facebook.MiniJSON;

namespace Facebook.Unity
{
    internal class Result : IGraphResult, IAppRequestResult, ILoginResult
    {
        // A success: the raw JSON and its parsed form.
        internal Result(string rawResult, AccessToken accessToken)
        {
            RawResult = rawResult;
            ResultDictionary = Json.Deserialize(rawResult) as Dictionary<string, object>;
            AccessToken = accessToken;
        }

        // A failure: the error message, the raw error JSON, no parsed answer.
        internal static Result Failure(string error, string rawResult)
        {
            Result result = new Result(null, null);
            result.Error = error;
            result.RawResult = rawResult;
            return result;
        }

        public string Error { get; private set; }

        public string RawResult { get; private set; }

        // As the SDK reads it: the answer of a dialog the player closed says "cancelled".
        public bool Cancelled
        {
            get { return ResultDictionary != null && ResultDictionary.ContainsKey("cancelled"); }
        }

        public IDictionary<string, object> ResultDictionary { get; private set; }

        public AccessToken AccessToken { get; private set; }
    }
}
