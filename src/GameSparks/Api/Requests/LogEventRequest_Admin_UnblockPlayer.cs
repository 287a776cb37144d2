/*
 * Builds the Admin_UnblockPlayer event as a plain LogEventRequest and as a
 * LogChallengeEventRequest. Each constructor sets the request type and the eventKey. Callers chain
 * the target setter, and for the challenge form the challenge instance id, before sending.
 * BuildResponse wraps the reply in LogEventResponse or LogChallengeEventResponse.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.Api.Messages;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_Admin_UnblockPlayer : GSTypedRequest<LogEventRequest_Admin_UnblockPlayer,LogEventResponse>
	{
		public LogEventRequest_Admin_UnblockPlayer() : base("LogEventRequest"){
			request.AddString("eventKey", "Admin_UnblockPlayer");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		/// <summary>
		/// The key here is spelled target_id with an underscore, not targetId as in the block
		/// request.
		/// </summary>
		public LogEventRequest_Admin_UnblockPlayer Set_target_id( string value )
		{
			request.AddString( "target_id", value );
			return this;
		}
	}

	public class LogChallengeEventRequest_Admin_UnblockPlayer : GSTypedRequest<LogChallengeEventRequest_Admin_UnblockPlayer, LogChallengeEventResponse> 
	{ 
		public LogChallengeEventRequest_Admin_UnblockPlayer() : base("LogChallengeEventRequest"){ 
			request.AddString("eventKey", "Admin_UnblockPlayer"); 
		} 
		
		override protected GSTypedResponse BuildResponse(GSObject response) 
		{ 
			return new LogChallengeEventResponse((GSData)response); 
		} 

		public LogChallengeEventRequest_Admin_UnblockPlayer SetChallengeInstanceId( string challengeInstanceId )  
		{ 
			request.AddString("challengeInstanceId", challengeInstanceId); 
			return this; 
		} 

		/// <summary>
		/// Uses the same target_id key as the plain request, so both forms send the target under
		/// one name.
		/// </summary>
		public LogChallengeEventRequest_Admin_UnblockPlayer Set_target_id( string value )
		{
			request.AddString( "target_id", value );
			return this;
		}
	}
}
