/*
 * Builds a "LogEventRequest" tagged with the event key "getPlayerFriends" plus a group string, and
 * wraps replies as LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_getPlayerFriends : GSTypedRequest<LogEventRequest_getPlayerFriends, LogEventResponse>
	{
		public LogEventRequest_getPlayerFriends() : base("LogEventRequest")
		{
			request.AddString("eventKey", "getPlayerFriends");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// Casts the reply to GSData for the typed event response.
			return new LogEventResponse((GSData)response);
		}

		public LogEventRequest_getPlayerFriends Set_group(string value)
		{
			// Stored under the field name "group".
			request.AddString("group", value);
			return this;
		}
	}
}
