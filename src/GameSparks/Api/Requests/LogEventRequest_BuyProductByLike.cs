/*
 * Builds the BuyProductByLike event as a plain LogEventRequest and as a LogChallengeEventRequest.
 * Each constructor sets the request type and the eventKey. The pack_id setter, and the challenge
 * id setter on the challenge form, add fields and return this. BuildResponse wraps the reply in
 * the matching response type.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.Api.Messages;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_BuyProductByLike : GSTypedRequest<LogEventRequest_BuyProductByLike,LogEventResponse>
	{
		public LogEventRequest_BuyProductByLike() : base("LogEventRequest"){
			request.AddString("eventKey", "BuyProductByLike");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		/// <summary>
		/// Adds the pack id under the key pack_id, with an underscore, unlike packID in the store
		/// purchase request.
		/// </summary>
		public LogEventRequest_BuyProductByLike Set_pack_id( string value )
		{
			request.AddString( "pack_id", value );
			return this;
		}
	}

	public class LogChallengeEventRequest_BuyProductByLike : GSTypedRequest<LogChallengeEventRequest_BuyProductByLike, LogChallengeEventResponse> 
	{ 
		public LogChallengeEventRequest_BuyProductByLike() : base("LogChallengeEventRequest"){ 
			request.AddString("eventKey", "BuyProductByLike"); 
		} 
		
		override protected GSTypedResponse BuildResponse(GSObject response) 
		{ 
			return new LogChallengeEventResponse((GSData)response); 
		} 

		public LogChallengeEventRequest_BuyProductByLike SetChallengeInstanceId( string challengeInstanceId )  
		{ 
			request.AddString("challengeInstanceId", challengeInstanceId); 
			return this; 
		} 

		public LogChallengeEventRequest_BuyProductByLike Set_pack_id( string value )
		{
			request.AddString( "pack_id", value );
			return this;
		}
	}
}
