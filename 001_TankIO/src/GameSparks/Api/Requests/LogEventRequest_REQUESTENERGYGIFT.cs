/*
 * Builds a LogEventRequest keyed REQUESTENERGYGIFT. Chained setters add a LIST data object and a
 * numeric COUNT to the payload, and each reply GSObject is wrapped as a LogEventResponse.
 */
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	
	public class LogEventRequest_REQUESTENERGYGIFT : GSTypedRequest<LogEventRequest_REQUESTENERGYGIFT, GameSparks.Api.Responses.LogEventResponse>
	{
		public LogEventRequest_REQUESTENERGYGIFT() : base("LogEventRequest")
		{
			request.AddString("eventKey", "REQUESTENERGYGIFT");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogEventResponse(response);
		}
		
		public LogEventRequest_REQUESTENERGYGIFT Set_LIST( GSData value )
		{
			request.AddObject("LIST", value);
			return this;
		}
		/// <summary>
		/// COUNT goes in through AddNumber as a long.
		/// </summary>
		public LogEventRequest_REQUESTENERGYGIFT Set_COUNT( long value )
		{
			request.AddNumber("COUNT", value);
			return this;
		}
		
	}
	
}
