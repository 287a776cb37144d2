/*
 * Builds a LogChallengeEventRequest with eventKey TranslateText. The constructor fixes the key,
 * the setters add challengeInstanceId, query, source and target as strings and return this for
 * chaining, and BuildResponse wraps the reply in a LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	using GameSparks.Api.Messages;
	
	public class LogChallengeEventRequest_TranslateText : GSTypedRequest<LogChallengeEventRequest_TranslateText, LogChallengeEventResponse>
	{		
		public LogChallengeEventRequest_TranslateText() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "TranslateText");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
            return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_TranslateText SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		/// <summary>
		/// Setters may be called in any order, since each only adds its own key to the request
		/// created in the constructor.
		/// </summary>
		public LogChallengeEventRequest_TranslateText Set_query( string value )
		{
			request.AddString("query", value);
			return this;
		}
		
		public LogChallengeEventRequest_TranslateText Set_source( string value )
		{
			request.AddString("source", value);
			return this;
		}
		
		public LogChallengeEventRequest_TranslateText Set_target( string value )
		{
			request.AddString("target", value);
			return this;
		}
		
	}
}
