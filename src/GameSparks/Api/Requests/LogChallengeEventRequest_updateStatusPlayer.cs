/*
 * Builds a LogChallengeEventRequest with eventKey updateStatusPlayer fixed by the constructor. The
 * chained setters add challengeInstanceId and status, and BuildResponse wraps the reply as a
 * LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	using GameSparks.Api.Messages;
	
	public class LogChallengeEventRequest_updateStatusPlayer : GSTypedRequest<LogChallengeEventRequest_updateStatusPlayer, LogChallengeEventResponse>
	{		
		public LogChallengeEventRequest_updateStatusPlayer() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "updateStatusPlayer");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
            return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_updateStatusPlayer SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		/// <summary>
		/// status is a long with no range check here; for example, Set_status(2) adds status = 2 as
		/// a number.
		/// </summary>
		public LogChallengeEventRequest_updateStatusPlayer Set_status( long value )
		{
			request.AddNumber("status", value);
			return this;
		}
		
	}
}
