/*
 * Builds a "LogChallengeEventRequest" tagged with the event key "getGoogleUserInfo", carrying a
 * challenge instance id and a token string set through chainable setters. Replies come back as
 * LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogChallengeEventRequest_getGoogleUserInfo : GSTypedRequest<LogChallengeEventRequest_getGoogleUserInfo, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_getGoogleUserInfo() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "getGoogleUserInfo");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_getGoogleUserInfo SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_getGoogleUserInfo Set_token(string value)
		{
			// Stored under "token", the same field name the Facebook variant uses.
			request.AddString("token", value);
			return this;
		}
	}
}
