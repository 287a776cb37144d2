/*
 * Builds a "LogEventRequest" tagged with the event key "GetContactInfo" plus a target_id string,
 * and wraps replies as LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_GetContactInfo : GSTypedRequest<LogEventRequest_GetContactInfo, LogEventResponse>
	{
		public LogEventRequest_GetContactInfo() : base("LogEventRequest")
		{
			request.AddString("eventKey", "GetContactInfo");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

		public LogEventRequest_GetContactInfo Set_target_id(string value)
		{
			// Returns this, so the setter can chain into the send call.
			request.AddString("target_id", value);
			return this;
		}
	}
}
