/*
 * Builds a "LogChallengeEventRequest" tagged with the event key "denyFriendrequest", written with
 * that exact casing. A challenge instance id and a targetId can be added through chainable
 * setters, and replies come back as LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogChallengeEventRequest_denyFriendrequest : GSTypedRequest<LogChallengeEventRequest_denyFriendrequest, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_denyFriendrequest() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "denyFriendrequest");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_denyFriendrequest SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_denyFriendrequest Set_targetId(string value)
		{
			// Stored under "targetId", the same field name checkIsFriend uses.
			request.AddString("targetId", value);
			return this;
		}
	}
}
