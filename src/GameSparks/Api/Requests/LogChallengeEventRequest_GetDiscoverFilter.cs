/*
 * Builds a "LogChallengeEventRequest" tagged with the event key "GetDiscoverFilter", with a
 * challenge instance id and a numeric genderFilter added through chainable setters. Replies come
 * back as LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogChallengeEventRequest_GetDiscoverFilter : GSTypedRequest<LogChallengeEventRequest_GetDiscoverFilter, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_GetDiscoverFilter() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "GetDiscoverFilter");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_GetDiscoverFilter SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_GetDiscoverFilter Set_genderFilter(long value)
		{
			// Written with AddNumber as a long, unlike the string fields, so the value goes out as
			// a number.
			request.AddNumber("genderFilter", value);
			return this;
		}
	}
}
