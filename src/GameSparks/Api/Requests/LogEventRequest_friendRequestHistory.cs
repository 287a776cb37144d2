/*
 * Builds a "LogEventRequest" tagged with the event key "friendRequestHistory" plus a player_id
 * string, and wraps replies as LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_friendRequestHistory : GSTypedRequest<LogEventRequest_friendRequestHistory, LogEventResponse>
	{
		public LogEventRequest_friendRequestHistory() : base("LogEventRequest")
		{
			request.AddString("eventKey", "friendRequestHistory");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// Casts the reply to GSData for the typed event response.
			return new LogEventResponse((GSData)response);
		}

		public LogEventRequest_friendRequestHistory Set_player_id(string value)
		{
			// Stored under the field name "player_id".
			request.AddString("player_id", value);
			return this;
		}
	}
}
