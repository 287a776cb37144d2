/*
 * Builds a "LogEventRequest" tagged with the event key "claimDailyReward", which carries no
 * further fields.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_claimDailyReward : GSTypedRequest<LogEventRequest_claimDailyReward, LogEventResponse>
	{
		public LogEventRequest_claimDailyReward() : base("LogEventRequest")
		{
			request.AddString("eventKey", "claimDailyReward");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// Casts the raw reply to GSData and wraps it as LogEventResponse.
			return new LogEventResponse((GSData)response);
		}
	}
}
