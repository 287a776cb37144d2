/*
 * Builds a plain "LogEventRequest" tagged with the event key "DetectLanguage" and a query string.
 * There is no challenge instance id here, and replies come back as LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_DetectLanguage : GSTypedRequest<LogEventRequest_DetectLanguage, LogEventResponse>
	{
		public LogEventRequest_DetectLanguage() : base("LogEventRequest")
		{
			request.AddString("eventKey", "DetectLanguage");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// Casts the reply to GSData for the typed event response.
			return new LogEventResponse((GSData)response);
		}

		public LogEventRequest_DetectLanguage Set_query(string value)
		{
			request.AddString("query", value);
			return this;
		}
	}
}
