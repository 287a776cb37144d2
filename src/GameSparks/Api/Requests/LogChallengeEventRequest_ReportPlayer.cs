/*
 * Sends a "ReportPlayer" event inside a challenge instance. After construction the caller chains
 * in the instance id, the target id and two numeric report flags, then the reply is cast to GSData
 * and wrapped as a LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogChallengeEventRequest_ReportPlayer : GSTypedRequest<LogChallengeEventRequest_ReportPlayer, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_ReportPlayer() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "ReportPlayer");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_ReportPlayer SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		/// <summary>
		/// This event uses the key "targetId", not the "target_id" used by LikePlayer and
		/// LockPlayer. Keys are added exactly as written, so changing the spelling changes the
		/// field that is sent.
		/// </summary>
		public LogChallengeEventRequest_ReportPlayer Set_targetId(string value)
		{
			request.AddString("targetId", value);
			return this;
		}
		
		/// <summary>
		/// Both report values are longs added with AddNumber. The code puts no range on them.
		/// </summary>
		public LogChallengeEventRequest_ReportPlayer Set_reportGender(long value)
		{
			request.AddNumber("reportGender", value);
			return this;
		}
		
		public LogChallengeEventRequest_ReportPlayer Set_reportContentSex(long value)
		{
			request.AddNumber("reportContentSex", value);
			return this;
		}
	}
}
