/*
 * Builds a "LogEventRequest" tagged with the event key "GetDiscover", which has no other fields to
 * set.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_GetDiscover : GSTypedRequest<LogEventRequest_GetDiscover, LogEventResponse>
	{
		public LogEventRequest_GetDiscover() : base("LogEventRequest")
		{
			request.AddString("eventKey", "GetDiscover");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// Casts the reply to GSData and wraps it as LogEventResponse.
			return new LogEventResponse((GSData)response);
		}
	}
}
