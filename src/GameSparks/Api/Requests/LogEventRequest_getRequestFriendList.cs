/*
 * Builds a "LogEventRequest" tagged with the event key "getRequestFriendList" plus a group string.
 * It has no challenge counterpart among these requests, and replies are wrapped as
 * LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_getRequestFriendList : GSTypedRequest<LogEventRequest_getRequestFriendList, LogEventResponse>
	{
		public LogEventRequest_getRequestFriendList() : base("LogEventRequest")
		{
			request.AddString("eventKey", "getRequestFriendList");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// Casts the reply to GSData for the typed event response.
			return new LogEventResponse((GSData)response);
		}

		public LogEventRequest_getRequestFriendList Set_group(string value)
		{
			// Stored under "group", the same field name friendRequest uses.
			request.AddString("group", value);
			return this;
		}
	}
}
