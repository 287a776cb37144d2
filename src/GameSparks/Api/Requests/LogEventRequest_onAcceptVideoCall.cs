/*
 * Logs an "onAcceptVideoCall" event naming the other party with "targetId". It carries no
 * challenge instance, and the reply becomes a LogEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogEventRequest_onAcceptVideoCall : GSTypedRequest<LogEventRequest_onAcceptVideoCall, LogEventResponse>
	{
		public LogEventRequest_onAcceptVideoCall() : base("LogEventRequest")
		{
			request.AddString("eventKey", "onAcceptVideoCall");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		/// <summary>
		/// The target is the only payload field.
		/// </summary>
		public LogEventRequest_onAcceptVideoCall Set_targetId(string value)
		{
			request.AddString("targetId", value);
			return this;
		}
	}
}
