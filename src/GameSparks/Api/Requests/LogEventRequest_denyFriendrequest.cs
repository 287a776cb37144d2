/*
 * Builds a "LogEventRequest" tagged with the event key "denyFriendrequest", written with that
 * exact casing, plus a targetId string. Replies are wrapped as LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_denyFriendrequest : GSTypedRequest<LogEventRequest_denyFriendrequest, LogEventResponse>
	{
		public LogEventRequest_denyFriendrequest() : base("LogEventRequest")
		{
			request.AddString("eventKey", "denyFriendrequest");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

		public LogEventRequest_denyFriendrequest Set_targetId(string value)
		{
			// Stored under the camelCase name "targetId".
			request.AddString("targetId", value);
			return this;
		}
	}
}
