/*
 * Builds the acceptMatchingRequest event as a plain LogEventRequest and as a
 * LogChallengeEventRequest. Each constructor sets the request type and the eventKey. The target_id
 * setter, and the challenge id setter on the challenge form, add fields and return this.
 * BuildResponse casts the raw reply to GSData and wraps it.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.Api.Messages;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_acceptMatchingRequest : GSTypedRequest<LogEventRequest_acceptMatchingRequest,LogEventResponse>
	{
		public LogEventRequest_acceptMatchingRequest() : base("LogEventRequest"){
			request.AddString("eventKey", "acceptMatchingRequest");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		/// <summary>
		/// The key is target_id with an underscore, as in the unblock request, not targetId.
		/// </summary>
		public LogEventRequest_acceptMatchingRequest Set_target_id( string value )
		{
			request.AddString( "target_id", value );
			return this;
		}
	}

	public class LogChallengeEventRequest_acceptMatchingRequest : GSTypedRequest<LogChallengeEventRequest_acceptMatchingRequest, LogChallengeEventResponse> 
	{ 
		public LogChallengeEventRequest_acceptMatchingRequest() : base("LogChallengeEventRequest"){ 
			request.AddString("eventKey", "acceptMatchingRequest"); 
		} 
		
		override protected GSTypedResponse BuildResponse(GSObject response) 
		{ 
			return new LogChallengeEventResponse((GSData)response); 
		} 

		public LogChallengeEventRequest_acceptMatchingRequest SetChallengeInstanceId( string challengeInstanceId )  
		{ 
			request.AddString("challengeInstanceId", challengeInstanceId); 
			return this; 
		} 

		public LogChallengeEventRequest_acceptMatchingRequest Set_target_id( string value )
		{
			request.AddString( "target_id", value );
			return this;
		}
	}
}
