/*
 * Builds a LogChallengeEventRequest with eventKey test set in the constructor. The setters add
 * challengeInstanceId and token to the same request and return this, and BuildResponse wraps the
 * reply as a LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	using GameSparks.Api.Messages;
	
	public class LogChallengeEventRequest_test : GSTypedRequest<LogChallengeEventRequest_test, LogChallengeEventResponse>
	{		
		public LogChallengeEventRequest_test() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "test");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
            return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_test SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		/// <summary>
		/// Only a token string is added beyond the event key and the challenge instance.
		/// </summary>
		public LogChallengeEventRequest_test Set_token( string value )
		{
			request.AddString("token", value);
			return this;
		}
		
	}
}
