/*
 * Builds a "LogEventRequest" tagged with the event key "getPlayerInfo" plus a target_id string,
 * and wraps replies as LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_getPlayerInfo : GSTypedRequest<LogEventRequest_getPlayerInfo, LogEventResponse>
	{
		public LogEventRequest_getPlayerInfo() : base("LogEventRequest")
		{
			request.AddString("eventKey", "getPlayerInfo");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// Casts the reply to GSData and wraps it as LogEventResponse.
			return new LogEventResponse((GSData)response);
		}

		public LogEventRequest_getPlayerInfo Set_target_id(string value)
		{
			// Stored under the field name "target_id".
			request.AddString("target_id", value);
			return this;
		}
	}
}
