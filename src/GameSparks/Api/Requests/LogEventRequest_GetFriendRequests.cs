using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	/// <summary>
	/// Lists the friend requests waiting for the caller; the answer is ScriptData "friendList".
	/// </summary>
	public class LogEventRequest_GetFriendRequests : GSTypedRequest<LogEventRequest_GetFriendRequests, LogEventResponse>
	{
		public LogEventRequest_GetFriendRequests() : base("LogEventRequest")
		{
			request.AddString("eventKey", "GetFriendRequests");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
	}
}
