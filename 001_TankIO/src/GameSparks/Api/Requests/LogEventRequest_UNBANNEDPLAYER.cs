/*
 * Builds a LogEventRequest keyed UNBANNEDPLAYER. One chained setter adds a PLAYERID string, and
 * the reply GSObject is wrapped as a LogEventResponse.
 */
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	
	public class LogEventRequest_UNBANNEDPLAYER : GSTypedRequest<LogEventRequest_UNBANNEDPLAYER, GameSparks.Api.Responses.LogEventResponse>
	{
		public LogEventRequest_UNBANNEDPLAYER() : base("LogEventRequest")
		{
			request.AddString("eventKey", "UNBANNEDPLAYER");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogEventResponse(response);
		}
		
		/// <summary>
		/// Returns this so further calls can chain on the same request.
		/// </summary>
		public LogEventRequest_UNBANNEDPLAYER Set_PLAYERID( string value )
		{
			request.AddString("PLAYERID", value);
			return this;
		}
		
	}
	
}
