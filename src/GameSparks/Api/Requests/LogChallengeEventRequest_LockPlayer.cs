/*
 * Prepares a challenge-scoped "LockPlayer" event. The constructor fixes the event key, the chained
 * setters add the challenge instance id, a target id and a numeric CallUnlock value, and the reply
 * comes back as a LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogChallengeEventRequest_LockPlayer : GSTypedRequest<LogChallengeEventRequest_LockPlayer, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_LockPlayer() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "LockPlayer");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_LockPlayer SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_LockPlayer Set_target_id(string value)
		{
			request.AddString("target_id", value);
			return this;
		}
		
		/// <summary>
		/// CallUnlock goes in through AddNumber, so it is sent as a number rather than as text like
		/// the id fields.
		/// </summary>
		public LogChallengeEventRequest_LockPlayer Set_CallUnlock(long value)
		{
			request.AddNumber("CallUnlock", value);
			return this;
		}
	}
}
