/*
 * Builds a "LogEventRequest" tagged with the event key "findQuickMatch", with three numeric fields
 * set through chainable setters in any order. Replies are wrapped as LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_findQuickMatch : GSTypedRequest<LogEventRequest_findQuickMatch, LogEventResponse>
	{
		public LogEventRequest_findQuickMatch() : base("LogEventRequest")
		{
			request.AddString("eventKey", "findQuickMatch");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

		public LogEventRequest_findQuickMatch Set_genderToFind(long value)
		{
			// All three setters send long values through AddNumber.
			request.AddNumber("genderToFind", value);
			return this;
		}
		public LogEventRequest_findQuickMatch Set_faceSetting(long value)
		{
			request.AddNumber("faceSetting", value);
			return this;
		}
		public LogEventRequest_findQuickMatch Set_region(long value)
		{
			// Stored under the field name "region".
			request.AddNumber("region", value);
			return this;
		}
	}
}
