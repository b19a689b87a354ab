// Stand-in for the GameSparks SDK's GameSparks.Api.Responses.LogEventResponse (the answer to a LogEventRequest).
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
    public class LogEventResponse : GSTypedResponse
    {
        public LogEventResponse(GSData data) : base(data)
        {
        }
    }
}
