/*
 * Builds a LogChallengeEventRequest keyed UNBANNEDPLAYER. Chained setters add the challenge
 * instance id and a PLAYERID string to the payload, and the reply is wrapped as a
 * LogChallengeEventResponse.
 */
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	
	public class LogChallengeEventRequest_UNBANNEDPLAYER : GSTypedRequest<LogChallengeEventRequest_UNBANNEDPLAYER, GameSparks.Api.Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_UNBANNEDPLAYER() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "UNBANNEDPLAYER");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_UNBANNEDPLAYER SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		/// <summary>
		/// Returns this, so it can follow SetChallengeInstanceId in one chained expression.
		/// </summary>
		public LogChallengeEventRequest_UNBANNEDPLAYER Set_PLAYERID( string value )
		{
			request.AddString("PLAYERID", value);
			return this;
		}
		
	}
	
}
