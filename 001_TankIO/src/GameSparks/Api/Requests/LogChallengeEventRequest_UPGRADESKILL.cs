/*
 * Builds a LogChallengeEventRequest keyed UPGRADESKILL. Chained setters add the challenge instance
 * id and a numeric ID, and the reply GSObject is wrapped as a LogChallengeEventResponse.
 */
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	
	public class LogChallengeEventRequest_UPGRADESKILL : GSTypedRequest<LogChallengeEventRequest_UPGRADESKILL, GameSparks.Api.Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_UPGRADESKILL() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "UPGRADESKILL");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_UPGRADESKILL SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		/// <summary>
		/// ID is added with AddNumber from a long, unlike the instance id, which is added as a
		/// string.
		/// </summary>
		public LogChallengeEventRequest_UPGRADESKILL Set_ID( long value )
		{
			request.AddNumber("ID", value);
			return this;
		}
		
	}
	
}
