// Stand-in for the GameSparks SDK's GameSparks.Api.Responses.LogChallengeEventResponse (the answer to a LogChallengeEventRequest).
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
    public class LogChallengeEventResponse : GSTypedResponse
    {
        public LogChallengeEventResponse(GSData data) : base(data)
        {
        }
    }
}
