using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	/// <summary>
	/// Tells the opponent in the match lobby whether this player is ready to start.
	/// </summary>
	public class LogEventRequest_SendStartMessage : GSTypedRequest<LogEventRequest_SendStartMessage, LogEventResponse>
	{
		public LogEventRequest_SendStartMessage() : base("LogEventRequest")
		{
			request.AddString("eventKey", "SendStartMessage");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

		/// <summary>
		/// The target key is target_player_id, as in SendItem.
		/// </summary>
		public LogEventRequest_SendStartMessage Set_target_player_id(string value)
		{
			request.AddString("target_player_id", value);
			return this;
		}

		/// <summary>
		/// 1 when ready, 0 when no longer ready.
		/// </summary>
		public LogEventRequest_SendStartMessage Set_is_start(long value)
		{
			request.AddNumber("is_start", value);
			return this;
		}
	}
}
