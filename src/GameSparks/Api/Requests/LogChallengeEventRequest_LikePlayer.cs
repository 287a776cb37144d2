/*
 * Builds a "LogChallengeEventRequest" whose event key is fixed to "LikePlayer", lets the caller
 * chain in the challenge instance id and a target id, and wraps the server reply in a
 * LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogChallengeEventRequest_LikePlayer : GSTypedRequest<LogChallengeEventRequest_LikePlayer, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_LikePlayer() : base("LogChallengeEventRequest")
		{
			// The key is added once, in the constructor, so every instance of this class reports
			// the same event.
			request.AddString("eventKey", "LikePlayer");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_LikePlayer SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_LikePlayer Set_target_id(string value)
		{
			request.AddString("target_id", value);
			return this;
		}
	}
}
