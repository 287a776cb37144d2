/*
 * Builds a "LogChallengeEventRequest" tagged with the event key "GetGifts". A challenge instance
 * id is the only other field it can set, and replies are wrapped as LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogChallengeEventRequest_GetGifts : GSTypedRequest<LogChallengeEventRequest_GetGifts, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_GetGifts() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "GetGifts");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_GetGifts SetChallengeInstanceId(string challengeInstanceId)
		{
			// Returns this, so the call can chain straight into sending the request.
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
	}
}
