/*
 * Builds a LogEventRequest keyed CHATTOALL. Chained setters add a PLAYERS data object and a
 * MESSAGE string, and the reply is wrapped as a LogEventResponse rather than a challenge response.
 */
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	
	public class LogEventRequest_CHATTOALL : GSTypedRequest<LogEventRequest_CHATTOALL, GameSparks.Api.Responses.LogEventResponse>
	{
		public LogEventRequest_CHATTOALL() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CHATTOALL");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogEventResponse(response);
		}
		
		public LogEventRequest_CHATTOALL Set_PLAYERS( GSData value )
		{
			request.AddObject("PLAYERS", value);
			return this;
		}
		public LogEventRequest_CHATTOALL Set_MESSAGE( string value )
		{
			request.AddString("MESSAGE", value);
			return this;
		}
		
	}
	
}
