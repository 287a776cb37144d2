/*
 * Tells the challenge that a video call was accepted, using the event key "onAcceptVideoCall". It
 * adds the challenge instance id and a target id, and it returns the reply as a
 * LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogChallengeEventRequest_onAcceptVideoCall : GSTypedRequest<LogChallengeEventRequest_onAcceptVideoCall, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_onAcceptVideoCall() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "onAcceptVideoCall");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_onAcceptVideoCall SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		/// <summary>
		/// The target key is spelled "targetId" here.
		/// </summary>
		public LogChallengeEventRequest_onAcceptVideoCall Set_targetId(string value)
		{
			request.AddString("targetId", value);
			return this;
		}
	}
}
