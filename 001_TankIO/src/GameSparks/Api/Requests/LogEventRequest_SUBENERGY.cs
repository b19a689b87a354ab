/*
 * Builds a LogEventRequest with the event key fixed to SUBENERGY and no other fields, and wraps
 * the reply GSObject in a LogEventResponse.
 */
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	
	public class LogEventRequest_SUBENERGY : GSTypedRequest<LogEventRequest_SUBENERGY, GameSparks.Api.Responses.LogEventResponse>
	{
		public LogEventRequest_SUBENERGY() : base("LogEventRequest")
		{
			request.AddString("eventKey", "SUBENERGY");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogEventResponse(response);
		}
		
	}
	
}
