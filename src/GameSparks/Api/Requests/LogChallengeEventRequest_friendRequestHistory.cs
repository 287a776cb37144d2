/*
 * Builds a "LogChallengeEventRequest" tagged with the event key "friendRequestHistory", with an
 * optional challenge instance id and a player_id string added through chainable setters. Replies
 * are wrapped as LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogChallengeEventRequest_friendRequestHistory : GSTypedRequest<LogChallengeEventRequest_friendRequestHistory, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_friendRequestHistory() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "friendRequestHistory");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// Casts the reply to GSData for the typed challenge response.
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_friendRequestHistory SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_friendRequestHistory Set_player_id(string value)
		{
			// Stored under the same "player_id" field name that friendRequest uses.
			request.AddString("player_id", value);
			return this;
		}
	}
}
