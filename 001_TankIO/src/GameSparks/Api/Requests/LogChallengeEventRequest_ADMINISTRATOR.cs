/*
 * Builds a request of type LogChallengeEventRequest with the event key fixed to ADMINISTRATOR. The
 * caller can attach the challenge instance id, and each reply GSObject is wrapped in a
 * LogChallengeEventResponse.
 */
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	
	public class LogChallengeEventRequest_ADMINISTRATOR : GSTypedRequest<LogChallengeEventRequest_ADMINISTRATOR, GameSparks.Api.Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_ADMINISTRATOR() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "ADMINISTRATOR");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_ADMINISTRATOR SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
	}
	
}
