/*
 * Builds a "LogChallengeEventRequest" tagged with the event key "claimDailyReward". A challenge
 * instance id is the only field the caller can add, and replies are wrapped as
 * LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogChallengeEventRequest_claimDailyReward : GSTypedRequest<LogChallengeEventRequest_claimDailyReward, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_claimDailyReward() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "claimDailyReward");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// Turns the raw reply, cast to GSData, into the typed challenge response.
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_claimDailyReward SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
	}
}
