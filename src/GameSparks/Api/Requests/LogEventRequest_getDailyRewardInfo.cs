/*
 * Builds a "LogEventRequest" tagged with the event key "getDailyRewardInfo", which carries no
 * further fields.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_getDailyRewardInfo : GSTypedRequest<LogEventRequest_getDailyRewardInfo, LogEventResponse>
	{
		public LogEventRequest_getDailyRewardInfo() : base("LogEventRequest")
		{
			request.AddString("eventKey", "getDailyRewardInfo");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// Casts the raw reply to GSData and wraps it as LogEventResponse.
			return new LogEventResponse((GSData)response);
		}
	}
}
