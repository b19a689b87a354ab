/*
 * Builds a LogEventRequest with the event key fixed to ADMINISTRATOR and no other fields, and
 * wraps the reply GSObject in a LogEventResponse.
 */
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	
	public class LogEventRequest_ADMINISTRATOR : GSTypedRequest<LogEventRequest_ADMINISTRATOR, GameSparks.Api.Responses.LogEventResponse>
	{
		public LogEventRequest_ADMINISTRATOR() : base("LogEventRequest")
		{
			request.AddString("eventKey", "ADMINISTRATOR");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogEventResponse(response);
		}
		
	}
	
}
