/*
 * Builds a LogChallengeEventRequest with eventKey SendRequestGame set at construction. The setters
 * append challengeInstanceId, game_index and target_id to that request and return this, and
 * BuildResponse wraps the reply as a LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	using GameSparks.Api.Messages;
	
	public class LogChallengeEventRequest_SendRequestGame : GSTypedRequest<LogChallengeEventRequest_SendRequestGame, LogChallengeEventResponse>
	{		
		public LogChallengeEventRequest_SendRequestGame() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "SendRequestGame");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
            return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_SendRequestGame SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		/// <summary>
		/// Stored with AddNumber, so game_index goes out as a number, unlike the string target_id.
		/// </summary>
		public LogChallengeEventRequest_SendRequestGame Set_game_index( long value )
		{
			request.AddNumber("game_index", value);
			return this;
		}
		
		public LogChallengeEventRequest_SendRequestGame Set_target_id( string value )
		{
			request.AddString("target_id", value);
			return this;
		}
		
	}
}
