/*
 * Logs a "ResponseInviteGame" event with no challenge instance. It carries a numeric game index, a
 * target id and a numeric accept flag, and it returns the reply as a LogEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogEventRequest_ResponseInviteGame : GSTypedRequest<LogEventRequest_ResponseInviteGame, LogEventResponse>
	{
		public LogEventRequest_ResponseInviteGame() : base("LogEventRequest")
		{
			request.AddString("eventKey", "ResponseInviteGame");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		public LogEventRequest_ResponseInviteGame Set_game_index(long value)
		{
			request.AddNumber("game_index", value);
			return this;
		}
		public LogEventRequest_ResponseInviteGame Set_target_id(string value)
		{
			request.AddString("target_id", value);
			return this;
		}
		/// <summary>
		/// The accept flag is a long, not a bool. Any number passes through unchanged.
		/// </summary>
		public LogEventRequest_ResponseInviteGame Set_is_accept(long value)
		{
			request.AddNumber("is_accept", value);
			return this;
		}
	}
}
