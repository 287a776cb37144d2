/*
 * Logs a "LockPlayer" event without a challenge instance. It chains a target id and a numeric
 * CallUnlock value onto the fixed key, and it wraps the reply in a LogEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogEventRequest_LockPlayer : GSTypedRequest<LogEventRequest_LockPlayer, LogEventResponse>
	{
		public LogEventRequest_LockPlayer() : base("LogEventRequest")
		{
			request.AddString("eventKey", "LockPlayer");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		public LogEventRequest_LockPlayer Set_target_id(string value)
		{
			request.AddString("target_id", value);
			return this;
		}
		/// <summary>
		/// CallUnlock is sent as a number through AddNumber.
		/// </summary>
		public LogEventRequest_LockPlayer Set_CallUnlock(long value)
		{
			request.AddNumber("CallUnlock", value);
			return this;
		}
	}
}
