/*
 * Builds a LogChallengeEventRequest keyed UNFRIEND. Chained setters add the challenge instance id
 * and two strings, USERID and MYUSERID, to the payload, and each reply GSObject is wrapped as a
 * LogChallengeEventResponse.
 */
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	
	public class LogChallengeEventRequest_UNFRIEND : GSTypedRequest<LogChallengeEventRequest_UNFRIEND, GameSparks.Api.Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_UNFRIEND() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "UNFRIEND");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_UNFRIEND SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		/// <summary>
		/// USERID and MYUSERID are separate keys, so passing a value to the wrong setter sends it
		/// under the other name.
		/// </summary>
		public LogChallengeEventRequest_UNFRIEND Set_USERID( string value )
		{
			request.AddString("USERID", value);
			return this;
		}
		public LogChallengeEventRequest_UNFRIEND Set_MYUSERID( string value )
		{
			request.AddString("MYUSERID", value);
			return this;
		}
		
	}
	
}
