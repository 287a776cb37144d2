/*
 * Builds the BonusCoinUpdateInfoComplete event as a plain LogEventRequest and as a
 * LogChallengeEventRequest. No event fields are sent: the plain form carries only its eventKey,
 * and the challenge form adds just the challenge instance id. BuildResponse casts the raw reply to
 * GSData and wraps it in the matching response type.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.Api.Messages;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_BonusCoinUpdateInfoComplete : GSTypedRequest<LogEventRequest_BonusCoinUpdateInfoComplete,LogEventResponse>
	{
		public LogEventRequest_BonusCoinUpdateInfoComplete() : base("LogEventRequest"){
			request.AddString("eventKey", "BonusCoinUpdateInfoComplete");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
	}

	public class LogChallengeEventRequest_BonusCoinUpdateInfoComplete : GSTypedRequest<LogChallengeEventRequest_BonusCoinUpdateInfoComplete, LogChallengeEventResponse> 
	{ 
		public LogChallengeEventRequest_BonusCoinUpdateInfoComplete() : base("LogChallengeEventRequest"){ 
			request.AddString("eventKey", "BonusCoinUpdateInfoComplete"); 
		} 
		
		override protected GSTypedResponse BuildResponse(GSObject response) 
		{ 
			return new LogChallengeEventResponse((GSData)response); 
		} 

		/// <summary>
		/// The only setter on this event; it returns this so it can be chained before sending.
		/// </summary>
		public LogChallengeEventRequest_BonusCoinUpdateInfoComplete SetChallengeInstanceId( string challengeInstanceId )  
		{ 
			request.AddString("challengeInstanceId", challengeInstanceId); 
			return this; 
		} 
	}
}
