/*
 * Builds a "LogChallengeEventRequest" tagged with the event key "getPhotos", with a challenge
 * instance id, a numeric limit and a target_id string added through chainable setters. Replies are
 * wrapped as LogChallengeEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogChallengeEventRequest_getPhotos : GSTypedRequest<LogChallengeEventRequest_getPhotos, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_getPhotos() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "getPhotos");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_getPhotos SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_getPhotos Set_limit(long value)
		{
			// The limit is sent as a long through AddNumber.
			request.AddNumber("limit", value);
			return this;
		}
		public LogChallengeEventRequest_getPhotos Set_target_id(string value)
		{
			// Stored under the snake_case name "target_id".
			request.AddString("target_id", value);
			return this;
		}
	}
}
