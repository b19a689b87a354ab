/*
 * Builds a LogChallengeEventRequest keyed REQUESTGIFT. Chained setters add the challenge instance
 * id, a LIST object, CONTENT text and a numeric COUNT to the payload, and replies are wrapped as
 * LogChallengeEventResponse.
 */
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	
	public class LogChallengeEventRequest_REQUESTGIFT : GSTypedRequest<LogChallengeEventRequest_REQUESTGIFT, GameSparks.Api.Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_REQUESTGIFT() : base("LogChallengeEventRequest")
		{
			// The event key is set before any setter can run, so every instance is tied to
			// REQUESTGIFT whatever fields follow.
			request.AddString("eventKey", "REQUESTGIFT");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_REQUESTGIFT SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_REQUESTGIFT Set_LIST( GSData value )
		{
			request.AddObject("LIST", value);
			return this;
		}
		public LogChallengeEventRequest_REQUESTGIFT Set_CONTENT( string value )
		{
			request.AddString("CONTENT", value);
			return this;
		}
		public LogChallengeEventRequest_REQUESTGIFT Set_COUNT( long value )
		{
			request.AddNumber("COUNT", value);
			return this;
		}
		
	}
	
}
