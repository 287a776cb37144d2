/*
 * Builds a typed LogChallengeEventRequest that carries the fixed event key GetAdsFaceFight and,
 * when set, a challenge instance id, then wraps the reply as a LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests
{	
	public class LogChallengeEventRequest_GetAdsFaceFight : GameSparks.Core.GSTypedRequest<LogChallengeEventRequest_GetAdsFaceFight, GameSparks.Api.Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_GetAdsFaceFight() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "GetAdsFaceFight");
		}

		protected override GameSparks.Core.GSTypedResponse BuildResponse (GameSparks.Core.GSObject response)
		{
			return new GameSparks.Api.Responses.LogChallengeEventResponse(response as GameSparks.Core.GSData);
		}

		public LogChallengeEventRequest_GetAdsFaceFight SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			// Returning the same request lets further setters be chained before it is sent.
			return this;
		}		
	}
}
