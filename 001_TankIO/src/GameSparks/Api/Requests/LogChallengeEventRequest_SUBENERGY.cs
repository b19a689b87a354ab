/*
 * Builds a LogChallengeEventRequest with its event key fixed to SUBENERGY. Apart from that key,
 * the challenge instance id is the only field a caller can set, and replies are wrapped as
 * LogChallengeEventResponse.
 */
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	
	public class LogChallengeEventRequest_SUBENERGY : GSTypedRequest<LogChallengeEventRequest_SUBENERGY, GameSparks.Api.Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_SUBENERGY() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "SUBENERGY");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_SUBENERGY SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
	}
	
}
