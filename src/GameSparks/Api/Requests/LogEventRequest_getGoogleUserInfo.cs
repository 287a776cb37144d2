/*
 * Builds a "LogEventRequest" tagged with the event key "getGoogleUserInfo" plus a token string,
 * and wraps replies as LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_getGoogleUserInfo : GSTypedRequest<LogEventRequest_getGoogleUserInfo, LogEventResponse>
	{
		public LogEventRequest_getGoogleUserInfo() : base("LogEventRequest")
		{
			request.AddString("eventKey", "getGoogleUserInfo");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

		public LogEventRequest_getGoogleUserInfo Set_token(string value)
		{
			// Stored under "token", the same field name the Facebook variant uses.
			request.AddString("token", value);
			return this;
		}
	}
}
