/*
 * Builds a "LogEventRequest" tagged with the event key "GetDiscoverFilter" and a numeric
 * genderFilter, and wraps replies as LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_GetDiscoverFilter : GSTypedRequest<LogEventRequest_GetDiscoverFilter, LogEventResponse>
	{
		public LogEventRequest_GetDiscoverFilter() : base("LogEventRequest")
		{
			request.AddString("eventKey", "GetDiscoverFilter");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

		public LogEventRequest_GetDiscoverFilter Set_genderFilter(long value)
		{
			// The value is sent as a long through AddNumber, not as a string.
			request.AddNumber("genderFilter", value);
			return this;
		}
	}
}
