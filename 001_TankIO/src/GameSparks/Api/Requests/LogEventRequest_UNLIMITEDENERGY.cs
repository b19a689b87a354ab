/*
 * Builds a LogEventRequest with the event key fixed to UNLIMITEDENERGY and no other fields, and
 * wraps the reply GSObject in a LogEventResponse.
 */
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	
	public class LogEventRequest_UNLIMITEDENERGY : GSTypedRequest<LogEventRequest_UNLIMITEDENERGY, GameSparks.Api.Responses.LogEventResponse>
	{
		public LogEventRequest_UNLIMITEDENERGY() : base("LogEventRequest")
		{
			request.AddString("eventKey", "UNLIMITEDENERGY");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogEventResponse(response);
		}
		
	}
	
}
