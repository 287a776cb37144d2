/*
 * Builds a "LogChallengeEventRequest" tagged with the event key "checkIsFriend", with a challenge
 * instance id and a targetId string added through chainable setters. Replies are wrapped as
 * LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogChallengeEventRequest_checkIsFriend : GSTypedRequest<LogChallengeEventRequest_checkIsFriend, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_checkIsFriend() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "checkIsFriend");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_checkIsFriend SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_checkIsFriend Set_targetId(string value)
		{
			// Uses the camelCase field name "targetId", while other requests here use "target_id"
			// or "playerID".
			request.AddString("targetId", value);
			return this;
		}
	}
}
