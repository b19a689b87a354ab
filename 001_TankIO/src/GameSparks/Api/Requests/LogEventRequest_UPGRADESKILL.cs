/*
 * Builds a LogEventRequest keyed UPGRADESKILL. One chained setter adds a numeric ID through
 * AddNumber, and the reply GSObject is wrapped as a LogEventResponse.
 */
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	
	public class LogEventRequest_UPGRADESKILL : GSTypedRequest<LogEventRequest_UPGRADESKILL, GameSparks.Api.Responses.LogEventResponse>
	{
		public LogEventRequest_UPGRADESKILL() : base("LogEventRequest")
		{
			request.AddString("eventKey", "UPGRADESKILL");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogEventResponse(response);
		}
		
		/// <summary>
		/// Returns this for chaining.
		/// </summary>
		public LogEventRequest_UPGRADESKILL Set_ID( long value )
		{
			request.AddNumber("ID", value);
			return this;
		}
		
	}
	
}
