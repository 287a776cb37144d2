/*
 * Builds a LogEventRequest with eventKey smsServer fixed by the constructor. Set_targetId adds one
 * string field and returns this, and BuildResponse wraps the reply as a LogEventResponse, with no
 * challenge instance involved.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	using GameSparks.Api.Messages;
	
	public class LogEventRequest_smsServer : GSTypedRequest<LogEventRequest_smsServer, LogEventResponse>
	{		
		public LogEventRequest_smsServer() : base("LogEventRequest")
		{
			request.AddString("eventKey", "smsServer");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
            return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_smsServer Set_targetId( string value )
		{
			request.AddString("targetId", value);
			return this;
		}
		
	}
}
