/*
 * Builds a "LogEventRequest" tagged with the event key "GetGifts", which has no other fields to
 * set.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_GetGifts : GSTypedRequest<LogEventRequest_GetGifts, LogEventResponse>
	{
		public LogEventRequest_GetGifts() : base("LogEventRequest")
		{
			request.AddString("eventKey", "GetGifts");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// Casts the reply to GSData and wraps it as LogEventResponse.
			return new LogEventResponse((GSData)response);
		}
	}
}
