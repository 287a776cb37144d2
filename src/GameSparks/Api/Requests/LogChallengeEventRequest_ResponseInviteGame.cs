/*
 * Answers a game invitation as a challenge event keyed "ResponseInviteGame". The caller chains in
 * the instance id, a numeric game index, the target id and an accept flag before sending, and the
 * reply is returned as a LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogChallengeEventRequest_ResponseInviteGame : GSTypedRequest<LogChallengeEventRequest_ResponseInviteGame, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_ResponseInviteGame() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "ResponseInviteGame");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_ResponseInviteGame SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		/// <summary>
		/// game_index is a long and is sent as a number.
		/// </summary>
		public LogChallengeEventRequest_ResponseInviteGame Set_game_index(long value)
		{
			request.AddNumber("game_index", value);
			return this;
		}
		
		public LogChallengeEventRequest_ResponseInviteGame Set_target_id(string value)
		{
			request.AddString("target_id", value);
			return this;
		}
		
		/// <summary>
		/// The accept flag is a long, not a bool, so callers pass a number. Nothing here limits it
		/// to particular values.
		/// </summary>
		public LogChallengeEventRequest_ResponseInviteGame Set_is_accept(long value)
		{
			request.AddNumber("is_accept", value);
			return this;
		}
	}
}
