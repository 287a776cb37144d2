/*
 * Builds a LogEventRequest with eventKey SendRequestGame fixed by the constructor and no challenge
 * instance. The chained setters add game_index and target_id, and BuildResponse wraps the reply as
 * a LogEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	using GameSparks.Api.Messages;
	
	public class LogEventRequest_SendRequestGame : GSTypedRequest<LogEventRequest_SendRequestGame, LogEventResponse>
	{		
		public LogEventRequest_SendRequestGame() : base("LogEventRequest")
		{
			request.AddString("eventKey", "SendRequestGame");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
            return new LogEventResponse((GSData)response);
		}
		
		/// <summary>
		/// game_index goes through AddNumber, so it is sent as a number while target_id is a
		/// string.
		/// </summary>
		public LogEventRequest_SendRequestGame Set_game_index( long value )
		{
			request.AddNumber("game_index", value);
			return this;
		}
		
		public LogEventRequest_SendRequestGame Set_target_id( string value )
		{
			request.AddString("target_id", value);
			return this;
		}
		
	}
}
