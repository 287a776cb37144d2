/*
 * Sends drawing data as a "sendFaceDrawData" challenge event. The draw data travels as a nested
 * GSData object, the target as a string, and the challenge instance id as well, and the reply
 * becomes a LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogChallengeEventRequest_sendFaceDrawData : GSTypedRequest<LogChallengeEventRequest_sendFaceDrawData, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_sendFaceDrawData() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "sendFaceDrawData");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_sendFaceDrawData SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		/// <summary>
		/// AddObject nests the caller's GSData under draw_json instead of flattening its fields.
		/// </summary>
		public LogChallengeEventRequest_sendFaceDrawData Set_draw_json(GSData value)
		{
			request.AddObject("draw_json", value);
			return this;
		}
		
		public LogChallengeEventRequest_sendFaceDrawData Set_targetId(string value)
		{
			request.AddString("targetId", value);
			return this;
		}
	}
}
