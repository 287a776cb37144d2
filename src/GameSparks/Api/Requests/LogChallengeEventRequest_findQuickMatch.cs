/*
 * Builds a "LogChallengeEventRequest" tagged with the event key "findQuickMatch", with three
 * numeric fields plus a challenge instance id. Each setter adds one field and returns this, so
 * they can be called in any order in one chain. Replies come back as LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogChallengeEventRequest_findQuickMatch : GSTypedRequest<LogChallengeEventRequest_findQuickMatch, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_findQuickMatch() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "findQuickMatch");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_findQuickMatch SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_findQuickMatch Set_genderToFind(long value)
		{
			// The three numeric setters here all send long values through AddNumber rather than
			// strings.
			request.AddNumber("genderToFind", value);
			return this;
		}
		public LogChallengeEventRequest_findQuickMatch Set_faceSetting(long value)
		{
			request.AddNumber("faceSetting", value);
			return this;
		}
		public LogChallengeEventRequest_findQuickMatch Set_region(long value)
		{
			// Stored under the field name "region".
			request.AddNumber("region", value);
			return this;
		}
	}
}
