/*
 * Builds the CheckClientVersion event as a plain LogEventRequest and as a
 * LogChallengeEventRequest. Each constructor sets the request type and the eventKey. The two
 * chained setters add numeric fields and return this. BuildResponse casts the raw reply to GSData
 * and wraps it in the matching response type.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.Api.Messages;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_CheckClientVersion : GSTypedRequest<LogEventRequest_CheckClientVersion,LogEventResponse>
	{
		public LogEventRequest_CheckClientVersion() : base("LogEventRequest"){
			request.AddString("eventKey", "CheckClientVersion");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		/// <summary>
		/// The client version goes through AddNumber as a long, not as a dotted string.
		/// </summary>
		public LogEventRequest_CheckClientVersion Set_clientVersion( long value )
		{
			request.AddNumber( "clientVersion", value );
			return this;
		}
	
		/// <summary>
		/// The platform is sent as a number as well, under the key platform.
		/// </summary>
		public LogEventRequest_CheckClientVersion Set_platform( long value )
		{
			request.AddNumber( "platform", value );
			return this;
		}
	}

	public class LogChallengeEventRequest_CheckClientVersion : GSTypedRequest<LogChallengeEventRequest_CheckClientVersion, LogChallengeEventResponse> 
	{ 
		public LogChallengeEventRequest_CheckClientVersion() : base("LogChallengeEventRequest"){ 
			request.AddString("eventKey", "CheckClientVersion"); 
		} 
		
		override protected GSTypedResponse BuildResponse(GSObject response) 
		{ 
			return new LogChallengeEventResponse((GSData)response); 
		} 

		public LogChallengeEventRequest_CheckClientVersion SetChallengeInstanceId( string challengeInstanceId )  
		{ 
			request.AddString("challengeInstanceId", challengeInstanceId); 
			return this; 
		} 

		public LogChallengeEventRequest_CheckClientVersion Set_clientVersion( long value )
		{
			request.AddNumber( "clientVersion", value );
			return this;
		}
	
		public LogChallengeEventRequest_CheckClientVersion Set_platform( long value )
		{
			request.AddNumber( "platform", value );
			return this;
		}
	}
}
