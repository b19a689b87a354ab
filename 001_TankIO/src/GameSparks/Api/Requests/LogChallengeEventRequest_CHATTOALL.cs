/*
 * Builds a LogChallengeEventRequest whose event key is fixed to CHATTOALL. Chained setters add the
 * challenge instance id, a PLAYERS data object and a MESSAGE string to the same request payload,
 * and replies are wrapped as LogChallengeEventResponse.
 */
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	
	public class LogChallengeEventRequest_CHATTOALL : GSTypedRequest<LogChallengeEventRequest_CHATTOALL, GameSparks.Api.Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CHATTOALL() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CHATTOALL");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_CHATTOALL SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		/// <summary>
		/// PLAYERS goes in as a nested object through AddObject, not as a string.
		/// </summary>
		public LogChallengeEventRequest_CHATTOALL Set_PLAYERS( GSData value )
		{
			request.AddObject("PLAYERS", value);
			return this;
		}
		public LogChallengeEventRequest_CHATTOALL Set_MESSAGE( string value )
		{
			request.AddString("MESSAGE", value);
			return this;
		}
		
	}
	
}
