/*
 * Builds a "LogChallengeEventRequest" tagged with the event key "getPlayerInfo", with a challenge
 * instance id and a target_id string added through chainable setters. Replies are wrapped as
 * LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogChallengeEventRequest_getPlayerInfo : GSTypedRequest<LogChallengeEventRequest_getPlayerInfo, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_getPlayerInfo() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "getPlayerInfo");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// Wraps the reply, cast to GSData, in the challenge response type.
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_getPlayerInfo SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_getPlayerInfo Set_target_id(string value)
		{
			// Stored under "target_id", the same field name GetContactInfo uses.
			request.AddString("target_id", value);
			return this;
		}
	}
}
