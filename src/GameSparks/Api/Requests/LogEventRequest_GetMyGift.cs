/*
 * Builds a "LogEventRequest" tagged with the event key "GetMyGift", which has no other fields to
 * set.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_GetMyGift : GSTypedRequest<LogEventRequest_GetMyGift, LogEventResponse>
	{
		public LogEventRequest_GetMyGift() : base("LogEventRequest")
		{
			request.AddString("eventKey", "GetMyGift");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// Casts the reply to GSData and wraps it as LogEventResponse.
			return new LogEventResponse((GSData)response);
		}
	}
}
