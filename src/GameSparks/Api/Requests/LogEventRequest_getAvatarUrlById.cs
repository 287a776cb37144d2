/*
 * Builds a "LogEventRequest" tagged with the event key "getAvatarUrlById" plus a playerID string,
 * and wraps replies as LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_getAvatarUrlById : GSTypedRequest<LogEventRequest_getAvatarUrlById, LogEventResponse>
	{
		public LogEventRequest_getAvatarUrlById() : base("LogEventRequest")
		{
			request.AddString("eventKey", "getAvatarUrlById");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

		public LogEventRequest_getAvatarUrlById Set_playerID(string value)
		{
			// Uses the field name "playerID", not "player_id".
			request.AddString("playerID", value);
			return this;
		}
	}
}
