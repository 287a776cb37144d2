/*
 * Logs a "SendItem" event naming a target player and a numeric item id. The reply is cast to
 * GSData and wrapped in a LogEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogEventRequest_SendItem : GSTypedRequest<LogEventRequest_SendItem, LogEventResponse>
	{
		public LogEventRequest_SendItem() : base("LogEventRequest")
		{
			request.AddString("eventKey", "SendItem");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		/// <summary>
		/// The target goes under "target_player_id", not "target_id".
		/// </summary>
		public LogEventRequest_SendItem Set_target_player_id(string value)
		{
			request.AddString("target_player_id", value);
			return this;
		}
		/// <summary>
		/// item_id is a long sent through AddNumber.
		/// </summary>
		public LogEventRequest_SendItem Set_item_id(long value)
		{
			request.AddNumber("item_id", value);
			return this;
		}
	}
}
