/*
 * Sends a "sendHeartBeat" challenge event that carries only the fixed event key and the challenge
 * instance id. The reply is wrapped as a LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogChallengeEventRequest_sendHeartBeat : GSTypedRequest<LogChallengeEventRequest_sendHeartBeat, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_sendHeartBeat() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "sendHeartBeat");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		/// <summary>
		/// This is the only setter, so the request has no payload beyond the key and instance id.
		/// </summary>
		public LogChallengeEventRequest_sendHeartBeat SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
	}
}
