namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	/// <summary>
	/// Logs a "sendHeartBeat" event with no setters. The request holds only the fixed key, and the
	/// reply is wrapped as a LogEventResponse.
	/// </summary>
	public class LogEventRequest_sendHeartBeat : GSTypedRequest<LogEventRequest_sendHeartBeat, LogEventResponse>
	{
		public LogEventRequest_sendHeartBeat() : base("LogEventRequest")
		{
			request.AddString("eventKey", "sendHeartBeat");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
	}
}
