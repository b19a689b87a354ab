// Stand-in for the GameSparks SDK's GameSparks.Core.GSTypedRequest<ActualRequest, ActualResponse> (answered by GSStandIn on the next frame).
using System;

namespace GameSparks.Core
{
    public abstract class GSTypedRequest<ActualRequest, ActualResponse>
        where ActualRequest : GSTypedRequest<ActualRequest, ActualResponse>
        where ActualResponse : GSTypedResponse
    {
        protected GSRequestData request = new GSRequestData();

        readonly string requestType;

        protected GSTypedRequest(string requestType)
        {
            this.requestType = requestType;
        }

        protected abstract GSTypedResponse BuildResponse(GSObject response);

        public ActualRequest SetMaxResponseTimeInSeconds(int maxResponseTimeInSeconds)
        {
            // The timeout is ignored in this stub; in the SDK it limits how long a response is
            // awaited.
            return (ActualRequest)this;
        }

        public void Send(Action<ActualResponse> callback)
        {
            GSStandIn.Send(requestType, request, response => callback((ActualResponse)BuildResponse(response)));
        }
    }
}
