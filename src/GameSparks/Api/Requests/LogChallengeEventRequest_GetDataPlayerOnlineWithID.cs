/*
 * Builds a LogChallengeEventRequest whose event key is fixed to GetDataPlayerOnlineWithID. The
 * setters add the challenge instance id and an id as string fields, and each returns this instance
 * for chaining.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogChallengeEventRequest_GetDataPlayerOnlineWithID : GSTypedRequest<LogChallengeEventRequest_GetDataPlayerOnlineWithID, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_GetDataPlayerOnlineWithID() : 
				base("LogChallengeEventRequest")
		{
			// The event key is set only here and no setter touches it, so every instance targets
			// this event whatever setters follow.
			request.AddString("eventKey", "GetDataPlayerOnlineWithID");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_GetDataPlayerOnlineWithID SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_GetDataPlayerOnlineWithID Set_id( string value )
		{
			request.AddString("id", value);
			return this;
		}
	}
}
