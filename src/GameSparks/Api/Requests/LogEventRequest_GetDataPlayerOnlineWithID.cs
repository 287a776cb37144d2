/*
 * Builds a LogEventRequest fixed to the GetDataPlayerOnlineWithID event key. Its only parameter is
 * the id, which Set_id adds as a string field before returning this instance for chaining.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_GetDataPlayerOnlineWithID : GSTypedRequest<LogEventRequest_GetDataPlayerOnlineWithID, LogEventResponse>
	{
		public LogEventRequest_GetDataPlayerOnlineWithID() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "GetDataPlayerOnlineWithID");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

		
		public LogEventRequest_GetDataPlayerOnlineWithID Set_id( string value )
		{
			request.AddString("id", value);
			return this;
		}
	}
}
