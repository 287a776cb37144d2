/*
 * Logs a "sendChatMessage" event carrying a player id, the message text and a numeric last-message
 * time. The request is not bound to a challenge instance, and the reply is a LogEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogEventRequest_sendChatMessage : GSTypedRequest<LogEventRequest_sendChatMessage, LogEventResponse>
	{
		public LogEventRequest_sendChatMessage() : base("LogEventRequest")
		{
			request.AddString("eventKey", "sendChatMessage");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		public LogEventRequest_sendChatMessage Set_player_id(string value)
		{
			request.AddString("player_id", value);
			return this;
		}
		public LogEventRequest_sendChatMessage Set_message(string value)
		{
			request.AddString("message", value);
			return this;
		}
		/// <summary>
		/// lastMsgTime is a long sent as a number, and no unit is fixed here.
		/// </summary>
		public LogEventRequest_sendChatMessage Set_lastMsgTime(long value)
		{
			request.AddNumber("lastMsgTime", value);
			return this;
		}
	}
}
