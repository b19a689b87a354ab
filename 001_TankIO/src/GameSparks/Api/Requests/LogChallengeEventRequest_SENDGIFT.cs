/*
 * Builds a LogChallengeEventRequest keyed SENDGIFT that carries the challenge instance id, a LIST
 * object, CONTENT text and a numeric COUNT. Each of these is added by a chained setter that
 * returns this.
 */
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	
	public class LogChallengeEventRequest_SENDGIFT : GSTypedRequest<LogChallengeEventRequest_SENDGIFT, GameSparks.Api.Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_SENDGIFT() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "SENDGIFT");
		}
		
		/// <summary>
		/// Supplies the typed reply for this request by wrapping the raw GSObject in a
		/// LogChallengeEventResponse.
		/// </summary>
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_SENDGIFT SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_SENDGIFT Set_LIST( GSData value )
		{
			request.AddObject("LIST", value);
			return this;
		}
		public LogChallengeEventRequest_SENDGIFT Set_CONTENT( string value )
		{
			request.AddString("CONTENT", value);
			return this;
		}
		public LogChallengeEventRequest_SENDGIFT Set_COUNT( long value )
		{
			request.AddNumber("COUNT", value);
			return this;
		}
		
	}
	
}
