/*
 * Builds the BonusCoin event as a plain LogEventRequest and as a LogChallengeEventRequest. Each
 * constructor sets the request type and the eventKey, and the chained setters add fields and
 * return this. BuildResponse casts the raw reply to GSData and wraps it.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.Api.Messages;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_BonusCoin : GSTypedRequest<LogEventRequest_BonusCoin,LogEventResponse>
	{
		public LogEventRequest_BonusCoin() : base("LogEventRequest"){
			request.AddString("eventKey", "BonusCoin");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		/// <summary>
		/// Sends coin through AddNumber, so it takes a long rather than a string.
		/// </summary>
		public LogEventRequest_BonusCoin Set_coin( long value )
		{
			request.AddNumber( "coin", value );
			return this;
		}
	}

	public class LogChallengeEventRequest_BonusCoin : GSTypedRequest<LogChallengeEventRequest_BonusCoin, LogChallengeEventResponse> 
	{ 
		public LogChallengeEventRequest_BonusCoin() : base("LogChallengeEventRequest"){ 
			request.AddString("eventKey", "BonusCoin"); 
		} 
		
		override protected GSTypedResponse BuildResponse(GSObject response) 
		{ 
			return new LogChallengeEventResponse((GSData)response); 
		} 

		public LogChallengeEventRequest_BonusCoin SetChallengeInstanceId( string challengeInstanceId )  
		{ 
			request.AddString("challengeInstanceId", challengeInstanceId); 
			return this; 
		} 

		/// <summary>
		/// Same coin field as the plain request, added after any challenge instance id the caller
		/// sets.
		/// </summary>
		public LogChallengeEventRequest_BonusCoin Set_coin( long value )
		{
			request.AddNumber( "coin", value );
			return this;
		}
	}
}
