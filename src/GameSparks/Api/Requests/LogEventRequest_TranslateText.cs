/*
 * Builds a LogEventRequest with eventKey TranslateText set in the constructor, with no challenge
 * instance. The setters add query, source and target as strings and return this for chaining, and
 * BuildResponse wraps the reply as a LogEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	using GameSparks.Api.Messages;
	
	public class LogEventRequest_TranslateText : GSTypedRequest<LogEventRequest_TranslateText, LogEventResponse>
	{		
		public LogEventRequest_TranslateText() : base("LogEventRequest")
		{
			request.AddString("eventKey", "TranslateText");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
            return new LogEventResponse((GSData)response);
		}
		
		/// <summary>
		/// Example: new LogEventRequest_TranslateText().Set_query(q).Set_source(s).Set_target(t)
		/// carries eventKey plus three string fields.
		/// </summary>
		public LogEventRequest_TranslateText Set_query( string value )
		{
			request.AddString("query", value);
			return this;
		}
		
		public LogEventRequest_TranslateText Set_source( string value )
		{
			request.AddString("source", value);
			return this;
		}
		
		public LogEventRequest_TranslateText Set_target( string value )
		{
			request.AddString("target", value);
			return this;
		}
		
	}
}
