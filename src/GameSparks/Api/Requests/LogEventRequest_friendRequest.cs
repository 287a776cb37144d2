/*
 * Builds a "LogEventRequest" tagged with the event key "friendRequest", with player_id and group
 * strings added through chainable setters. Replies are wrapped as LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_friendRequest : GSTypedRequest<LogEventRequest_friendRequest, LogEventResponse>
	{
		public LogEventRequest_friendRequest() : base("LogEventRequest")
		{
			request.AddString("eventKey", "friendRequest");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

		public LogEventRequest_friendRequest Set_player_id(string value)
		{
			// Stored under the snake_case name "player_id".
			request.AddString("player_id", value);
			return this;
		}
		public LogEventRequest_friendRequest Set_group(string value)
		{
			// Stored under "group", the same field name getPlayerFriends sends.
			request.AddString("group", value);
			return this;
		}
	}
}
