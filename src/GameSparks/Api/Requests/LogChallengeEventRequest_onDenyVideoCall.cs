/*
 * Sends the "onDenyVideoCall" challenge event with a challenge instance id and a "targetId". It
 * mirrors the accept-call request, and the fixed event key is the only difference between the two.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogChallengeEventRequest_onDenyVideoCall : GSTypedRequest<LogChallengeEventRequest_onDenyVideoCall, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_onDenyVideoCall() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "onDenyVideoCall");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_onDenyVideoCall SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		/// <summary>
		/// The target is added under "targetId" as a string.
		/// </summary>
		public LogChallengeEventRequest_onDenyVideoCall Set_targetId(string value)
		{
			request.AddString("targetId", value);
			return this;
		}
	}
}
