/*
 * Builds the LogEventRequest that stops a quick-match search; the reply is wrapped as a plain
 * LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	/// <summary>
	/// Stops the quick-match search that FindMatchEvent started.
	/// </summary>
	public class LogEventRequest_CancelFindMatchEvent : GSTypedRequest<LogEventRequest_CancelFindMatchEvent, LogEventResponse>
	{
		public LogEventRequest_CancelFindMatchEvent() : base("LogEventRequest")
		{
			// Set in the constructor, so every instance carries this event key without a setter
			// call.
			request.AddString("eventKey", "CancelFindMatchEvent");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
	}
}
