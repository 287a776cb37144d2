/*
 * Logs a "getVideoShareReward" event. The class offers no setters, so the request holds only the
 * fixed event key, and the reply becomes a LogEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogEventRequest_getVideoShareReward : GSTypedRequest<LogEventRequest_getVideoShareReward, LogEventResponse>
	{
		public LogEventRequest_getVideoShareReward() : base("LogEventRequest")
		{
			request.AddString("eventKey", "getVideoShareReward");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
	}
}
