/*
 * Builds a LogEventRequest with eventKey test set in the constructor. Set_token adds a token
 * string and returns this for chaining, and BuildResponse wraps the reply as a LogEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	using GameSparks.Api.Messages;
	
	public class LogEventRequest_test : GSTypedRequest<LogEventRequest_test, LogEventResponse>
	{		
		public LogEventRequest_test() : base("LogEventRequest")
		{
			request.AddString("eventKey", "test");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
            return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_test Set_token( string value )
		{
			request.AddString("token", value);
			return this;
		}
		
	}
}
