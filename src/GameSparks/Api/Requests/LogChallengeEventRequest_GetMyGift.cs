/*
 * Builds a "LogChallengeEventRequest" tagged with the event key "GetMyGift". Only a challenge
 * instance id can be added, and each reply is wrapped as LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogChallengeEventRequest_GetMyGift : GSTypedRequest<LogChallengeEventRequest_GetMyGift, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_GetMyGift() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "GetMyGift");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// Casts the reply to GSData before wrapping it in the typed challenge response.
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_GetMyGift SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
	}
}
