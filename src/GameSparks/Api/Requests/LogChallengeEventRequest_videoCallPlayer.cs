/*
 * Builds a LogChallengeEventRequest with eventKey videoCallPlayer set in the constructor. The
 * setters add challengeInstanceId, targetId and is_limit to the same request and return this, and
 * BuildResponse wraps the reply as a LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	using GameSparks.Api.Messages;
	
	public class LogChallengeEventRequest_videoCallPlayer : GSTypedRequest<LogChallengeEventRequest_videoCallPlayer, LogChallengeEventResponse>
	{		
		public LogChallengeEventRequest_videoCallPlayer() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "videoCallPlayer");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
            return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_videoCallPlayer SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_videoCallPlayer Set_targetId( string value )
		{
			request.AddString("targetId", value);
			return this;
		}
		
		/// <summary>
		/// is_limit is sent as a number, not a bool; for example, Set_is_limit(1) adds is_limit =
		/// 1.
		/// </summary>
		public LogChallengeEventRequest_videoCallPlayer Set_is_limit( long value )
		{
			request.AddNumber("is_limit", value);
			return this;
		}
		
	}
}
