/*
 * Builds a LogEventRequest with the event key fixed to TESTUPDATE and no other fields, and wraps
 * the reply GSObject in a LogEventResponse.
 */
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	
	public class LogEventRequest_TESTUPDATE : GSTypedRequest<LogEventRequest_TESTUPDATE, GameSparks.Api.Responses.LogEventResponse>
	{
		public LogEventRequest_TESTUPDATE() : base("LogEventRequest")
		{
			request.AddString("eventKey", "TESTUPDATE");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogEventResponse(response);
		}
		
	}
	
}
