/*
 * Builds the acceptFriendRequest event as a plain LogEventRequest and as a
 * LogChallengeEventRequest. Each constructor sets the request type and the eventKey. The player_id
 * setter, and the challenge id setter on the challenge form, add fields and return this for
 * chaining. BuildResponse wraps the reply in LogEventResponse or LogChallengeEventResponse.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.Api.Messages;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_acceptFriendRequest : GSTypedRequest<LogEventRequest_acceptFriendRequest,LogEventResponse>
	{
		public LogEventRequest_acceptFriendRequest() : base("LogEventRequest"){
			request.AddString("eventKey", "acceptFriendRequest");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		/// <summary>
		/// Adds the other player's id under player_id, a key name used by no other request in this
		/// set.
		/// </summary>
		public LogEventRequest_acceptFriendRequest Set_player_id( string value )
		{
			request.AddString( "player_id", value );
			return this;
		}
	}

	public class LogChallengeEventRequest_acceptFriendRequest : GSTypedRequest<LogChallengeEventRequest_acceptFriendRequest, LogChallengeEventResponse> 
	{ 
		public LogChallengeEventRequest_acceptFriendRequest() : base("LogChallengeEventRequest"){ 
			request.AddString("eventKey", "acceptFriendRequest"); 
		} 
		
		override protected GSTypedResponse BuildResponse(GSObject response) 
		{ 
			return new LogChallengeEventResponse((GSData)response); 
		} 

		public LogChallengeEventRequest_acceptFriendRequest SetChallengeInstanceId( string challengeInstanceId )  
		{ 
			request.AddString("challengeInstanceId", challengeInstanceId); 
			return this; 
		} 

		public LogChallengeEventRequest_acceptFriendRequest Set_player_id( string value )
		{
			request.AddString( "player_id", value );
			return this;
		}
	}
}
