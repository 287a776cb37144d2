/*
 * Builds a "LogChallengeEventRequest" tagged with the event key "friendRequestInMatch", carrying a
 * challenge instance id and a player_id string set through chainable setters. Replies come back as
 * LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogChallengeEventRequest_friendRequestInMatch : GSTypedRequest<LogChallengeEventRequest_friendRequestInMatch, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_friendRequestInMatch() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "friendRequestInMatch");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// Wraps the reply, cast to GSData, in the challenge response type.
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_friendRequestInMatch SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_friendRequestInMatch Set_player_id(string value)
		{
			// Stored under the field name "player_id".
			request.AddString("player_id", value);
			return this;
		}
	}
}
