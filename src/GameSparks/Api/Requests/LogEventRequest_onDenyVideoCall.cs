/*
 * Logs an "onDenyVideoCall" event with a "targetId". Apart from its event key, it is built just
 * like the accept-call request, and it returns a LogEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogEventRequest_onDenyVideoCall : GSTypedRequest<LogEventRequest_onDenyVideoCall, LogEventResponse>
	{
		public LogEventRequest_onDenyVideoCall() : base("LogEventRequest")
		{
			request.AddString("eventKey", "onDenyVideoCall");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		/// <summary>
		/// The target is the only payload field.
		/// </summary>
		public LogEventRequest_onDenyVideoCall Set_targetId(string value)
		{
			request.AddString("targetId", value);
			return this;
		}
	}
}
