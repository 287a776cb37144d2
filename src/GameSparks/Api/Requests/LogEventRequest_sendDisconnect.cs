/*
 * Logs a "sendDisconnect" event that names a target with "targetId". The reply is cast to GSData
 * and returned as a LogEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogEventRequest_sendDisconnect : GSTypedRequest<LogEventRequest_sendDisconnect, LogEventResponse>
	{
		public LogEventRequest_sendDisconnect() : base("LogEventRequest")
		{
			request.AddString("eventKey", "sendDisconnect");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		/// <summary>
		/// The target id is the only payload field.
		/// </summary>
		public LogEventRequest_sendDisconnect Set_targetId(string value)
		{
			request.AddString("targetId", value);
			return this;
		}
	}
}
