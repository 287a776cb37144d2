/*
 * Logs a "SendGift" event with a target id and a gift id, both strings. The request is not tied to
 * a challenge instance, and the reply becomes a LogEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogEventRequest_SendGift : GSTypedRequest<LogEventRequest_SendGift, LogEventResponse>
	{
		public LogEventRequest_SendGift() : base("LogEventRequest")
		{
			request.AddString("eventKey", "SendGift");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		public LogEventRequest_SendGift Set_target_id(string value)
		{
			request.AddString("target_id", value);
			return this;
		}
		/// <summary>
		/// gift_id is text, not a number.
		/// </summary>
		public LogEventRequest_SendGift Set_gift_id(string value)
		{
			request.AddString("gift_id", value);
			return this;
		}
	}
}
