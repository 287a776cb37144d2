/*
 * Logs a "SendInviteDiscover" event with a target id, a numeric coin amount and a message. It is
 * the non-challenge form of the event, so its reply is a LogEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogEventRequest_SendInviteDiscover : GSTypedRequest<LogEventRequest_SendInviteDiscover, LogEventResponse>
	{
		public LogEventRequest_SendInviteDiscover() : base("LogEventRequest")
		{
			request.AddString("eventKey", "SendInviteDiscover");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		public LogEventRequest_SendInviteDiscover Set_target_id(string value)
		{
			request.AddString("target_id", value);
			return this;
		}
		/// <summary>
		/// The coin amount is sent as a number without any bounds check.
		/// </summary>
		public LogEventRequest_SendInviteDiscover Set_coin(long value)
		{
			request.AddNumber("coin", value);
			return this;
		}
		public LogEventRequest_SendInviteDiscover Set_message(string value)
		{
			request.AddString("message", value);
			return this;
		}
	}
}
