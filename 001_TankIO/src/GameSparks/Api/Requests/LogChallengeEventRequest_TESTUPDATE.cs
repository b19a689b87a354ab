/*
 * Builds a LogChallengeEventRequest whose event key is fixed to TESTUPDATE. A chained setter lets
 * the caller add the challenge instance id, and the reply GSObject is wrapped in a
 * LogChallengeEventResponse.
 */
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	
	public class LogChallengeEventRequest_TESTUPDATE : GSTypedRequest<LogChallengeEventRequest_TESTUPDATE, GameSparks.Api.Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_TESTUPDATE() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "TESTUPDATE");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_TESTUPDATE SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
	}
	
}
