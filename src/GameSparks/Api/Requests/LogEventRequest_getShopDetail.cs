/*
 * Logs a "getShopDetail" event carrying only a numeric type. The reply is cast to GSData and
 * wrapped as a LogEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogEventRequest_getShopDetail : GSTypedRequest<LogEventRequest_getShopDetail, LogEventResponse>
	{
		public LogEventRequest_getShopDetail() : base("LogEventRequest")
		{
			request.AddString("eventKey", "getShopDetail");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		/// <summary>
		/// The type is sent as a number.
		/// </summary>
		public LogEventRequest_getShopDetail Set_type(long value)
		{
			request.AddNumber("type", value);
			return this;
		}
	}
}
