namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	using GameSparks.Api.Messages;
	
	/// <summary>
	/// Builds a LogEventRequest with eventKey videoCallPlayer set in the constructor. The chained
	/// setters add targetId and is_limit, and BuildResponse wraps the reply as a LogEventResponse.
	/// </summary>
	public class LogEventRequest_videoCallPlayer : GSTypedRequest<LogEventRequest_videoCallPlayer, LogEventResponse>
	{		
		public LogEventRequest_videoCallPlayer() : base("LogEventRequest")
		{
			request.AddString("eventKey", "videoCallPlayer");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
            return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_videoCallPlayer Set_targetId( string value )
		{
			request.AddString("targetId", value);
			return this;
		}
		
		/// <summary>
		/// is_limit is a number, not a bool; for example, Set_is_limit(0) adds is_limit = 0.
		/// </summary>
		public LogEventRequest_videoCallPlayer Set_is_limit( long value )
		{
			request.AddNumber("is_limit", value);
			return this;
		}
		
	}
}
