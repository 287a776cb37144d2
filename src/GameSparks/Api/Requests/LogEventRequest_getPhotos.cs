/*
 * Builds a "LogEventRequest" tagged with the event key "getPhotos", with a numeric limit and a
 * target_id string set through chainable setters. Replies are wrapped as LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_getPhotos : GSTypedRequest<LogEventRequest_getPhotos, LogEventResponse>
	{
		public LogEventRequest_getPhotos() : base("LogEventRequest")
		{
			request.AddString("eventKey", "getPhotos");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

		public LogEventRequest_getPhotos Set_limit(long value)
		{
			// The limit is sent as a long through AddNumber.
			request.AddNumber("limit", value);
			return this;
		}
		public LogEventRequest_getPhotos Set_target_id(string value)
		{
			// Stored under the field name "target_id".
			request.AddString("target_id", value);
			return this;
		}
	}
}
