/*
 * Builds a "LogEventRequest" tagged with the event key "friendRequestInMatch" plus a player_id
 * string, and wraps replies as LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_friendRequestInMatch : GSTypedRequest<LogEventRequest_friendRequestInMatch, LogEventResponse>
	{
		public LogEventRequest_friendRequestInMatch() : base("LogEventRequest")
		{
			request.AddString("eventKey", "friendRequestInMatch");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// Casts the reply to GSData and wraps it as LogEventResponse.
			return new LogEventResponse((GSData)response);
		}

		public LogEventRequest_friendRequestInMatch Set_player_id(string value)
		{
			// Stored under the field name "player_id".
			request.AddString("player_id", value);
			return this;
		}
	}
}
