/*
 * Builds a LogEventRequest with eventKey updateStatusPlayer fixed by the constructor. Set_status
 * adds a numeric status and returns this, and BuildResponse wraps the reply as a LogEventResponse,
 * with no challenge instance.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	using GameSparks.Api.Messages;
	
	public class LogEventRequest_updateStatusPlayer : GSTypedRequest<LogEventRequest_updateStatusPlayer, LogEventResponse>
	{		
		public LogEventRequest_updateStatusPlayer() : base("LogEventRequest")
		{
			request.AddString("eventKey", "updateStatusPlayer");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
            return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_updateStatusPlayer Set_status( long value )
		{
			request.AddNumber("status", value);
			return this;
		}
		
	}
}
