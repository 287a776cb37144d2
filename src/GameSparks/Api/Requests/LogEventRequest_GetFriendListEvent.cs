/*
 * Builds a GameSparks LogEventRequest that names its server event by eventKey and wraps the reply
 * as a LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	/// <summary>
	/// Lists the caller's friends; the answer is ScriptData "friendList".
	/// </summary>
	public class LogEventRequest_GetFriendListEvent : GSTypedRequest<LogEventRequest_GetFriendListEvent, LogEventResponse>
	{
		public LogEventRequest_GetFriendListEvent() : base("LogEventRequest")
		{
			// The request has no setters, so this key is the only data it sends.
			request.AddString("eventKey", "GetFriendListEvent");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
	}
}
