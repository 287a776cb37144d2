/*
 * Builds a "LogEventRequest" tagged with the event key "getFacebookUserInfo" plus a token string,
 * and wraps replies as LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_getFacebookUserInfo : GSTypedRequest<LogEventRequest_getFacebookUserInfo, LogEventResponse>
	{
		public LogEventRequest_getFacebookUserInfo() : base("LogEventRequest")
		{
			request.AddString("eventKey", "getFacebookUserInfo");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

		public LogEventRequest_getFacebookUserInfo Set_token(string value)
		{
			// The token is passed through as given, under the field name "token".
			request.AddString("token", value);
			return this;
		}
	}
}
