/*
 * Builds a "LogChallengeEventRequest" tagged with the event key "getAvatarUrlById", with a
 * challenge instance id and a playerID string added through chainable setters. Replies are wrapped
 * as LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogChallengeEventRequest_getAvatarUrlById : GSTypedRequest<LogChallengeEventRequest_getAvatarUrlById, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_getAvatarUrlById() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "getAvatarUrlById");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_getAvatarUrlById SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_getAvatarUrlById Set_playerID(string value)
		{
			// Uses the field name "playerID" with a capital ID, which differs from "player_id" in
			// the friend requests.
			request.AddString("playerID", value);
			return this;
		}
	}
}
