/*
 * Builds a LogChallengeEventRequest with eventKey smsServer fixed by the constructor. The chained
 * setters add challengeInstanceId and targetId as strings, and BuildResponse wraps the reply as a
 * LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	using GameSparks.Api.Messages;
	
	public class LogChallengeEventRequest_smsServer : GSTypedRequest<LogChallengeEventRequest_smsServer, LogChallengeEventResponse>
	{		
		public LogChallengeEventRequest_smsServer() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "smsServer");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
            return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_smsServer SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		/// <summary>
		/// Sends the key targetId, unlike the target_id key used by the SendRequestGame requests.
		/// </summary>
		public LogChallengeEventRequest_smsServer Set_targetId( string value )
		{
			request.AddString("targetId", value);
			return this;
		}
		
	}
}
