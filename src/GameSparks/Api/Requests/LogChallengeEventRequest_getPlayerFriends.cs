/*
 * Builds a "LogChallengeEventRequest" tagged with the event key "getPlayerFriends", with a
 * challenge instance id and a group string added through chainable setters. Replies are wrapped as
 * LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogChallengeEventRequest_getPlayerFriends : GSTypedRequest<LogChallengeEventRequest_getPlayerFriends, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_getPlayerFriends() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "getPlayerFriends");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// Casts the reply to GSData and returns it as the typed challenge response.
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_getPlayerFriends SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_getPlayerFriends Set_group(string value)
		{
			// Stored under the field name "group".
			request.AddString("group", value);
			return this;
		}
	}
}
