/*
 * Builds the checkPreviewServer event as a plain LogEventRequest and as a
 * LogChallengeEventRequest. Each constructor sets the request type and the eventKey. The two
 * chained setters add numeric fields and return this. BuildResponse casts the raw reply to GSData
 * and wraps it in the matching response type.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.Api.Messages;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_checkPreviewServer : GSTypedRequest<LogEventRequest_checkPreviewServer,LogEventResponse>
	{
		public LogEventRequest_checkPreviewServer() : base("LogEventRequest"){
			request.AddString("eventKey", "checkPreviewServer");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		/// <summary>
		/// The key here is version, not the clientVersion used by CheckClientVersion, although both
		/// are sent as longs.
		/// </summary>
		public LogEventRequest_checkPreviewServer Set_version( long value )
		{
			request.AddNumber( "version", value );
			return this;
		}
	
		/// <summary>
		/// The platform goes under the same key and numeric type as in CheckClientVersion.
		/// </summary>
		public LogEventRequest_checkPreviewServer Set_platform( long value )
		{
			request.AddNumber( "platform", value );
			return this;
		}
	}

	public class LogChallengeEventRequest_checkPreviewServer : GSTypedRequest<LogChallengeEventRequest_checkPreviewServer, LogChallengeEventResponse> 
	{ 
		public LogChallengeEventRequest_checkPreviewServer() : base("LogChallengeEventRequest"){ 
			request.AddString("eventKey", "checkPreviewServer"); 
		} 
		
		override protected GSTypedResponse BuildResponse(GSObject response) 
		{ 
			return new LogChallengeEventResponse((GSData)response); 
		} 

		public LogChallengeEventRequest_checkPreviewServer SetChallengeInstanceId( string challengeInstanceId )  
		{ 
			request.AddString("challengeInstanceId", challengeInstanceId); 
			return this; 
		} 

		public LogChallengeEventRequest_checkPreviewServer Set_version( long value )
		{
			request.AddNumber( "version", value );
			return this;
		}
	
		public LogChallengeEventRequest_checkPreviewServer Set_platform( long value )
		{
			request.AddNumber( "platform", value );
			return this;
		}
	}
}
