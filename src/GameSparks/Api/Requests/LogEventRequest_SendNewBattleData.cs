/*
 * Logs a "SendNewBattleData" event with a numeric game index and two player ids. It has no
 * challenge instance id, and its reply is a LogEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogEventRequest_SendNewBattleData : GSTypedRequest<LogEventRequest_SendNewBattleData, LogEventResponse>
	{
		public LogEventRequest_SendNewBattleData() : base("LogEventRequest")
		{
			request.AddString("eventKey", "SendNewBattleData");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		public LogEventRequest_SendNewBattleData Set_game_index(long value)
		{
			request.AddNumber("game_index", value);
			return this;
		}
		/// <summary>
		/// Each player id is a separate string field, player1Id and player2Id.
		/// </summary>
		public LogEventRequest_SendNewBattleData Set_player1Id(string value)
		{
			request.AddString("player1Id", value);
			return this;
		}
		public LogEventRequest_SendNewBattleData Set_player2Id(string value)
		{
			request.AddString("player2Id", value);
			return this;
		}
	}
}
