/*
 * Builds a "LogChallengeEventRequest" tagged with the event key "friendRequest", with a challenge
 * instance id and two string fields, player_id and group, added through chainable setters. Replies
 * are wrapped as LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogChallengeEventRequest_friendRequest : GSTypedRequest<LogChallengeEventRequest_friendRequest, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_friendRequest() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "friendRequest");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_friendRequest SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_friendRequest Set_player_id(string value)
		{
			// Stored under the snake_case name "player_id".
			request.AddString("player_id", value);
			return this;
		}
		public LogChallengeEventRequest_friendRequest Set_group(string value)
		{
			// The "group" field is also sent by getPlayerFriends and getRequestFriendList.
			request.AddString("group", value);
			return this;
		}
	}
}
