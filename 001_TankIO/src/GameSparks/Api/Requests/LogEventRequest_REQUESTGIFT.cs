/*
 * Builds a LogEventRequest keyed REQUESTGIFT. Chained setters add a LIST data object, CONTENT text
 * and a numeric COUNT, and the reply GSObject is wrapped as a LogEventResponse.
 */
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	
	public class LogEventRequest_REQUESTGIFT : GSTypedRequest<LogEventRequest_REQUESTGIFT, GameSparks.Api.Responses.LogEventResponse>
	{
		public LogEventRequest_REQUESTGIFT() : base("LogEventRequest")
		{
			request.AddString("eventKey", "REQUESTGIFT");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogEventResponse(response);
		}
		
		/// <summary>
		/// LIST is added as a nested object through AddObject, not as text.
		/// </summary>
		public LogEventRequest_REQUESTGIFT Set_LIST( GSData value )
		{
			request.AddObject("LIST", value);
			return this;
		}
		public LogEventRequest_REQUESTGIFT Set_CONTENT( string value )
		{
			request.AddString("CONTENT", value);
			return this;
		}
		public LogEventRequest_REQUESTGIFT Set_COUNT( long value )
		{
			request.AddNumber("COUNT", value);
			return this;
		}
		
	}
	
}
