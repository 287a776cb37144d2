/*
 * Builds a LogChallengeEventRequest whose eventKey is fixed to SendNotification in the
 * constructor. Each setter adds one field to the same request and returns this for chaining, and
 * BuildResponse wraps the reply as a LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	using GameSparks.Api.Messages;
	
	public class LogChallengeEventRequest_SendNotification : GSTypedRequest<LogChallengeEventRequest_SendNotification, LogChallengeEventResponse>
	{		
		public LogChallengeEventRequest_SendNotification() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "SendNotification");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
            return new LogChallengeEventResponse((GSData)response);
		}
		
		/// <summary>
		/// Example: new
		/// LogChallengeEventRequest_SendNotification().SetChallengeInstanceId(id).Set_target_player_id(p)
		/// carries eventKey, challengeInstanceId and target_player_id.
		/// </summary>
		public LogChallengeEventRequest_SendNotification SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_SendNotification Set_target_player_id( string value )
		{
			request.AddString("target_player_id", value);
			return this;
		}
		
	}
}
