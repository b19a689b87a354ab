/*
 * Builds a LogEventRequest keyed SENDGIFT that carries a LIST data object, CONTENT text and a
 * numeric COUNT, each added by a setter that returns this. The reply GSObject is wrapped as a
 * LogEventResponse.
 */
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	
	public class LogEventRequest_SENDGIFT : GSTypedRequest<LogEventRequest_SENDGIFT, GameSparks.Api.Responses.LogEventResponse>
	{
		/// <summary>
		/// Setting the event key here ties every instance to SENDGIFT.
		/// </summary>
		public LogEventRequest_SENDGIFT() : base("LogEventRequest")
		{
			request.AddString("eventKey", "SENDGIFT");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogEventResponse(response);
		}
		
		public LogEventRequest_SENDGIFT Set_LIST( GSData value )
		{
			request.AddObject("LIST", value);
			return this;
		}
		public LogEventRequest_SENDGIFT Set_CONTENT( string value )
		{
			request.AddString("CONTENT", value);
			return this;
		}
		public LogEventRequest_SENDGIFT Set_COUNT( long value )
		{
			request.AddNumber("COUNT", value);
			return this;
		}
		
	}
	
}
