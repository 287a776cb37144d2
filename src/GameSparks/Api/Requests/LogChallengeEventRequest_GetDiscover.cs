/*
 * Builds a "LogChallengeEventRequest" tagged with the event key "GetDiscover". The only extra
 * field it can carry is a challenge instance id, and replies are wrapped as
 * LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogChallengeEventRequest_GetDiscover : GSTypedRequest<LogChallengeEventRequest_GetDiscover, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_GetDiscover() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "GetDiscover");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// Wraps the reply, cast to GSData, in the typed challenge response.
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_GetDiscover SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
	}
}
