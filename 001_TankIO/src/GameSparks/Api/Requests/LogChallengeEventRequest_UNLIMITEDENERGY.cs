/*
 * Builds a LogChallengeEventRequest keyed UNLIMITEDENERGY whose only caller-set field is the
 * challenge instance id, added by a setter that returns this for chaining. Replies are wrapped as
 * LogChallengeEventResponse.
 */
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	
	public class LogChallengeEventRequest_UNLIMITEDENERGY : GSTypedRequest<LogChallengeEventRequest_UNLIMITEDENERGY, GameSparks.Api.Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_UNLIMITEDENERGY() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "UNLIMITEDENERGY");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_UNLIMITEDENERGY SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
	}
	
}
