/*
 * Reports the end of a match as a "handleFinishMatch" challenge event. Match details are passed in
 * as a GSData object rather than as separate fields, and the reply is wrapped as a
 * LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogChallengeEventRequest_handleFinishMatch : GSTypedRequest<LogChallengeEventRequest_handleFinishMatch, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_handleFinishMatch() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "handleFinishMatch");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_handleFinishMatch SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		/// <summary>
		/// AddObject puts the whole GSData under match_Info_Json as one nested object, so its inner
		/// keys are whatever the caller built.
		/// </summary>
		public LogChallengeEventRequest_handleFinishMatch Set_match_Info_Json(GSData value)
		{
			request.AddObject("match_Info_Json", value);
			return this;
		}
	}
}
