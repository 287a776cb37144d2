/*
 * Builds a "LogChallengeEventRequest" tagged with the event key "getDailyRewardInfo". Only a
 * challenge instance id can be added, and replies are wrapped as LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogChallengeEventRequest_getDailyRewardInfo : GSTypedRequest<LogChallengeEventRequest_getDailyRewardInfo, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_getDailyRewardInfo() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "getDailyRewardInfo");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// Casts the raw reply to GSData and wraps it in the typed challenge response.
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_getDailyRewardInfo SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
	}
}
