/*
 * Logs a "handleFinishMatch" event whose match details are one nested GSData object. The reply is
 * returned as a LogEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogEventRequest_handleFinishMatch : GSTypedRequest<LogEventRequest_handleFinishMatch, LogEventResponse>
	{
		public LogEventRequest_handleFinishMatch() : base("LogEventRequest")
		{
			request.AddString("eventKey", "handleFinishMatch");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		/// <summary>
		/// AddObject nests the caller's GSData under match_Info_Json as it was built.
		/// </summary>
		public LogEventRequest_handleFinishMatch Set_match_Info_Json(GSData value)
		{
			request.AddObject("match_Info_Json", value);
			return this;
		}
	}
}
