/*
 * Builds a "LogChallengeEventRequest" tagged with the event key "getFacebookUserInfo", carrying a
 * challenge instance id and a token string set through chainable setters. Replies come back as
 * LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogChallengeEventRequest_getFacebookUserInfo : GSTypedRequest<LogChallengeEventRequest_getFacebookUserInfo, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_getFacebookUserInfo() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "getFacebookUserInfo");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_getFacebookUserInfo SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_getFacebookUserInfo Set_token(string value)
		{
			// The token is passed through as given, under the field name "token".
			request.AddString("token", value);
			return this;
		}
	}
}
