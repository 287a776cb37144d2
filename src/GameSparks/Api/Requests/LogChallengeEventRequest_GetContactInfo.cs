/*
 * Builds a "LogChallengeEventRequest" tagged with the event key "GetContactInfo", with optional
 * challenge instance id and target_id fields added through chainable setters. Replies are wrapped
 * as LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogChallengeEventRequest_GetContactInfo : GSTypedRequest<LogChallengeEventRequest_GetContactInfo, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_GetContactInfo() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "GetContactInfo");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// Casts the raw reply to GSData, the type this response constructor is given.
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_GetContactInfo SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_GetContactInfo Set_target_id(string value)
		{
			// Sent under the snake_case name "target_id", not "targetId".
			request.AddString("target_id", value);
			return this;
		}
	}
}
