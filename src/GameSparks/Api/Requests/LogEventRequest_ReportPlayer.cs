/*
 * Logs a "ReportPlayer" event outside a challenge. It carries a "targetId" and two numeric report
 * values, and the reply is returned as a LogEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogEventRequest_ReportPlayer : GSTypedRequest<LogEventRequest_ReportPlayer, LogEventResponse>
	{
		public LogEventRequest_ReportPlayer() : base("LogEventRequest")
		{
			request.AddString("eventKey", "ReportPlayer");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		/// <summary>
		/// The key spelling "targetId" matches the challenge version of this event.
		/// </summary>
		public LogEventRequest_ReportPlayer Set_targetId(string value)
		{
			request.AddString("targetId", value);
			return this;
		}
		/// <summary>
		/// The report values are longs, and no range is checked here.
		/// </summary>
		public LogEventRequest_ReportPlayer Set_reportGender(long value)
		{
			request.AddNumber("reportGender", value);
			return this;
		}
		public LogEventRequest_ReportPlayer Set_reportContentSex(long value)
		{
			request.AddNumber("reportContentSex", value);
			return this;
		}
	}
}
