/*
 * Logs a "SendNotification" event whose one extra field is the target player id. The reply is
 * returned as a LogEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogEventRequest_SendNotification : GSTypedRequest<LogEventRequest_SendNotification, LogEventResponse>
	{
		public LogEventRequest_SendNotification() : base("LogEventRequest")
		{
			request.AddString("eventKey", "SendNotification");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		/// <summary>
		/// The key "target_player_id" matches the one used by SendItem.
		/// </summary>
		public LogEventRequest_SendNotification Set_target_player_id(string value)
		{
			request.AddString("target_player_id", value);
			return this;
		}
	}
}
