using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	/// <summary>
	/// Starts a quick-match search. A refusal comes back as ScriptData "error"; a match is told
	/// later by a message.
	/// </summary>
	public class LogEventRequest_FindMatchEvent : GSTypedRequest<LogEventRequest_FindMatchEvent, LogEventResponse>
	{
		public LogEventRequest_FindMatchEvent() : base("LogEventRequest")
		{
			request.AddString("eventKey", "FindMatchEvent");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
	}
}
