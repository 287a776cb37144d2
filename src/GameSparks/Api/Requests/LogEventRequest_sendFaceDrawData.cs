/*
 * Logs a "sendFaceDrawData" event carrying a nested GSData drawing and a "targetId". There is no
 * challenge instance, and the reply becomes a LogEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogEventRequest_sendFaceDrawData : GSTypedRequest<LogEventRequest_sendFaceDrawData, LogEventResponse>
	{
		public LogEventRequest_sendFaceDrawData() : base("LogEventRequest")
		{
			request.AddString("eventKey", "sendFaceDrawData");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		/// <summary>
		/// The caller's GSData is placed whole under draw_json.
		/// </summary>
		public LogEventRequest_sendFaceDrawData Set_draw_json(GSData value)
		{
			request.AddObject("draw_json", value);
			return this;
		}
		public LogEventRequest_sendFaceDrawData Set_targetId(string value)
		{
			request.AddString("targetId", value);
			return this;
		}
	}
}
