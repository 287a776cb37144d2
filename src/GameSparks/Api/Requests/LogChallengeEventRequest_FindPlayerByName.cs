/*
 * Builds a LogChallengeEventRequest whose event key is fixed to FindPlayerByName. The setters add
 * a challenge instance id and a display name as string fields, and each returns the same object so
 * calls can be chained.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogChallengeEventRequest_FindPlayerByName : GSTypedRequest<LogChallengeEventRequest_FindPlayerByName, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_FindPlayerByName() : 
				base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "FindPlayerByName");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// This is an explicit cast, so a response that is not GSData throws instead of
			// becoming null.
			return new LogChallengeEventResponse((GSData)response);
		}

		public LogChallengeEventRequest_FindPlayerByName SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_FindPlayerByName Set_displayName( string value )
		{
			request.AddString("displayName", value);
			return this;
		}
	}
}
