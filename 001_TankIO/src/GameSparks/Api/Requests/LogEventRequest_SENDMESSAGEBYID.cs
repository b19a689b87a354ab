/*
 * Builds a LogEventRequest keyed SENDMESSAGEBYID. Chained setters add two strings, IDRECEIVE and
 * CONTENT, to the payload, and the reply GSObject is wrapped as a LogEventResponse.
 */
using GameSparks.Core;
namespace GameSparks.Api.Requests{
	
	public class LogEventRequest_SENDMESSAGEBYID : GSTypedRequest<LogEventRequest_SENDMESSAGEBYID, GameSparks.Api.Responses.LogEventResponse>
	{
		public LogEventRequest_SENDMESSAGEBYID() : base("LogEventRequest")
		{
			request.AddString("eventKey", "SENDMESSAGEBYID");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogEventResponse(response);
		}
		
		/// <summary>
		/// Returns this so the CONTENT setter can follow in one expression.
		/// </summary>
		public LogEventRequest_SENDMESSAGEBYID Set_IDRECEIVE( string value )
		{
			request.AddString("IDRECEIVE", value);
			return this;
		}
		public LogEventRequest_SENDMESSAGEBYID Set_CONTENT( string value )
		{
			request.AddString("CONTENT", value);
			return this;
		}
		
	}
	
}
