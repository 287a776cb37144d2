/*
 * Builds a LogEventRequest fixed to the GetDataWinLose event key. Set_id adds the id as a string
 * field and returns this instance, and BuildResponse wraps the reply in a LogEventResponse.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_GetDataWinLose : GSTypedRequest<LogEventRequest_GetDataWinLose, LogEventResponse>
	{
		public LogEventRequest_GetDataWinLose() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "GetDataWinLose");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

		
		public LogEventRequest_GetDataWinLose Set_id( string value )
		{
			request.AddString("id", value);
			return this;
		}
	}
}
