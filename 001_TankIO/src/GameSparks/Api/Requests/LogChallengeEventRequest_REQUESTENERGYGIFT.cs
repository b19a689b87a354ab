/*
 * Builds a LogChallengeEventRequest keyed REQUESTENERGYGIFT. The caller chains setters that put
 * the challenge instance id, a LIST data object and a numeric COUNT onto one payload, and the
 * reply is wrapped as a LogChallengeEventResponse.
 */
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	
	public class LogChallengeEventRequest_REQUESTENERGYGIFT : GSTypedRequest<LogChallengeEventRequest_REQUESTENERGYGIFT, GameSparks.Api.Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_REQUESTENERGYGIFT() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "REQUESTENERGYGIFT");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_REQUESTENERGYGIFT SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_REQUESTENERGYGIFT Set_LIST( GSData value )
		{
			request.AddObject("LIST", value);
			return this;
		}
		/// <summary>
		/// COUNT is stored through AddNumber from a long, so it goes in as a number rather than
		/// text.
		/// </summary>
		public LogChallengeEventRequest_REQUESTENERGYGIFT Set_COUNT( long value )
		{
			request.AddNumber("COUNT", value);
			return this;
		}
		
	}
	
}
