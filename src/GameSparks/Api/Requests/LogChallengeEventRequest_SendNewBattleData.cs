/*
 * Sends new battle data as a "SendNewBattleData" challenge event. The caller chains in the
 * instance id, a numeric game index and the ids of two players, and the reply is wrapped as a
 * LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogChallengeEventRequest_SendNewBattleData : GSTypedRequest<LogChallengeEventRequest_SendNewBattleData, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_SendNewBattleData() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "SendNewBattleData");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_SendNewBattleData SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_SendNewBattleData Set_game_index(long value)
		{
			request.AddNumber("game_index", value);
			return this;
		}
		
		/// <summary>
		/// The two players go under separate keys, player1Id and player2Id, each added as a string.
		/// </summary>
		public LogChallengeEventRequest_SendNewBattleData Set_player1Id(string value)
		{
			request.AddString("player1Id", value);
			return this;
		}
		
		public LogChallengeEventRequest_SendNewBattleData Set_player2Id(string value)
		{
			request.AddString("player2Id", value);
			return this;
		}
	}
}
