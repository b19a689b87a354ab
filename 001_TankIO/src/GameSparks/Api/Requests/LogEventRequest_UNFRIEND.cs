/*
 * Builds a LogEventRequest keyed UNFRIEND. Chained setters add two strings, USERID and MYUSERID,
 * under separate keys, and the reply GSObject is wrapped as a LogEventResponse.
 */
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	
	public class LogEventRequest_UNFRIEND : GSTypedRequest<LogEventRequest_UNFRIEND, GameSparks.Api.Responses.LogEventResponse>
	{
		public LogEventRequest_UNFRIEND() : base("LogEventRequest")
		{
			request.AddString("eventKey", "UNFRIEND");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogEventResponse(response);
		}
		
		/// <summary>
		/// Each setter returns this, so both fields can be set in one chained expression.
		/// </summary>
		public LogEventRequest_UNFRIEND Set_USERID( string value )
		{
			request.AddString("USERID", value);
			return this;
		}
		public LogEventRequest_UNFRIEND Set_MYUSERID( string value )
		{
			request.AddString("MYUSERID", value);
			return this;
		}
		
	}
	
}
