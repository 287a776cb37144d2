/*
 * Sends a "sendDisconnect" challenge event naming a target with "targetId" next to the challenge
 * instance id. The reply is cast to GSData and returned as a LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogChallengeEventRequest_sendDisconnect : GSTypedRequest<LogChallengeEventRequest_sendDisconnect, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_sendDisconnect() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "sendDisconnect");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_sendDisconnect SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		/// <summary>
		/// The target id is added as a string.
		/// </summary>
		public LogChallengeEventRequest_sendDisconnect Set_targetId(string value)
		{
			request.AddString("targetId", value);
			return this;
		}
	}
}
