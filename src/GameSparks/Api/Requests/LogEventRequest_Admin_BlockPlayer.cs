/*
 * Builds the two requests that log the Admin_BlockPlayer event: a plain LogEventRequest and a
 * LogChallengeEventRequest tied to a challenge. Each constructor passes the request type to its
 * base class and adds the eventKey. Callers then chain setters, which all return this, and
 * BuildResponse wraps the raw reply in the matching response type.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.Api.Messages;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_Admin_BlockPlayer : GSTypedRequest<LogEventRequest_Admin_BlockPlayer,LogEventResponse>
	{
		public LogEventRequest_Admin_BlockPlayer() : base("LogEventRequest"){
			request.AddString("eventKey", "Admin_BlockPlayer");
		}
		
		/// <summary>
		/// The cast to GSData throws InvalidCastException if the reply object is not a GSData.
		/// </summary>
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		/// <summary>
		/// Adds the blocked player's id under the key targetId; the value is passed on without any
		/// check, null included.
		/// </summary>
		public LogEventRequest_Admin_BlockPlayer Set_targetId( string value )
		{
			request.AddString( "targetId", value );
			return this;
		}
	}

	public class LogChallengeEventRequest_Admin_BlockPlayer : GSTypedRequest<LogChallengeEventRequest_Admin_BlockPlayer, LogChallengeEventResponse> 
	{ 
		public LogChallengeEventRequest_Admin_BlockPlayer() : base("LogChallengeEventRequest"){ 
			request.AddString("eventKey", "Admin_BlockPlayer"); 
		} 
		
		override protected GSTypedResponse BuildResponse(GSObject response) 
		{ 
			return new LogChallengeEventResponse((GSData)response); 
		} 

		/// <summary>
		/// Names the challenge instance the event is logged against.
		/// </summary>
		public LogChallengeEventRequest_Admin_BlockPlayer SetChallengeInstanceId( string challengeInstanceId )  
		{ 
			request.AddString("challengeInstanceId", challengeInstanceId); 
			return this; 
		} 

		public LogChallengeEventRequest_Admin_BlockPlayer Set_targetId( string value )
		{
			request.AddString( "targetId", value );
			return this;
		}
	}
}
