/*
 * Sends a "getVideoShareReward" challenge event. Apart from the fixed event key, it carries only
 * the challenge instance id, and the reply is a LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogChallengeEventRequest_getVideoShareReward : GSTypedRequest<LogChallengeEventRequest_getVideoShareReward, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_getVideoShareReward() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "getVideoShareReward");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		/// <summary>
		/// This is the only field the class can add.
		/// </summary>
		public LogChallengeEventRequest_getVideoShareReward SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
	}
}
