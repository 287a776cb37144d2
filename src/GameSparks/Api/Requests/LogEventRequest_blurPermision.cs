/*
 * Builds the blurPermision event as a plain LogEventRequest and as a LogChallengeEventRequest.
 * Each constructor sets the request type and the eventKey. The targetId setter, and the challenge
 * id setter on the challenge form, add fields and return this. BuildResponse wraps the reply in
 * the matching response type.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.Api.Messages;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_blurPermision : GSTypedRequest<LogEventRequest_blurPermision,LogEventResponse>
	{
		public LogEventRequest_blurPermision() : base("LogEventRequest"){
			request.AddString("eventKey", "blurPermision");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		/// <summary>
		/// Adds the target under targetId, the same key that blurFaceSetting uses.
		/// </summary>
		public LogEventRequest_blurPermision Set_targetId( string value )
		{
			request.AddString( "targetId", value );
			return this;
		}
	}

	public class LogChallengeEventRequest_blurPermision : GSTypedRequest<LogChallengeEventRequest_blurPermision, LogChallengeEventResponse> 
	{ 
		public LogChallengeEventRequest_blurPermision() : base("LogChallengeEventRequest"){ 
			request.AddString("eventKey", "blurPermision"); 
		} 
		
		override protected GSTypedResponse BuildResponse(GSObject response) 
		{ 
			return new LogChallengeEventResponse((GSData)response); 
		} 

		public LogChallengeEventRequest_blurPermision SetChallengeInstanceId( string challengeInstanceId )  
		{ 
			request.AddString("challengeInstanceId", challengeInstanceId); 
			return this; 
		} 

		public LogChallengeEventRequest_blurPermision Set_targetId( string value )
		{
			request.AddString( "targetId", value );
			return this;
		}
	}
}
