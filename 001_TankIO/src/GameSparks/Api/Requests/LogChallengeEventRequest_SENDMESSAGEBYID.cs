/*
 * Builds a LogChallengeEventRequest keyed SENDMESSAGEBYID. Chained setters add the challenge
 * instance id plus two strings, IDRECEIVE and CONTENT, to the payload, and the reply is wrapped as
 * a LogChallengeEventResponse.
 */
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	
	public class LogChallengeEventRequest_SENDMESSAGEBYID : GSTypedRequest<LogChallengeEventRequest_SENDMESSAGEBYID, GameSparks.Api.Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_SENDMESSAGEBYID() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "SENDMESSAGEBYID");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_SENDMESSAGEBYID SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		/// <summary>
		/// IDRECEIVE and CONTENT are both plain strings, and each setter returns this so the calls
		/// chain.
		/// </summary>
		public LogChallengeEventRequest_SENDMESSAGEBYID Set_IDRECEIVE( string value )
		{
			request.AddString("IDRECEIVE", value);
			return this;
		}
		public LogChallengeEventRequest_SENDMESSAGEBYID Set_CONTENT( string value )
		{
			request.AddString("CONTENT", value);
			return this;
		}
		
	}
	
}
