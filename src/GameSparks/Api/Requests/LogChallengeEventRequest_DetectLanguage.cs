/*
 * Builds a "LogChallengeEventRequest" tagged with the event key "DetectLanguage" and lets the
 * caller add a challenge instance id and a query string. Each setter returns the same object so
 * calls can chain, and replies come back as LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogChallengeEventRequest_DetectLanguage : GSTypedRequest<LogChallengeEventRequest_DetectLanguage, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_DetectLanguage() : base("LogChallengeEventRequest")
		{
			// The key is written in the constructor, so it is present before any setter runs.
			request.AddString("eventKey", "DetectLanguage");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_DetectLanguage SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_DetectLanguage Set_query(string value)
		{
			// Stores the value under the field name "query".
			request.AddString("query", value);
			return this;
		}
	}
}
