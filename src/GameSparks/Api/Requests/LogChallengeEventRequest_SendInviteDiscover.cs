/*
 * Builds a "SendInviteDiscover" challenge event carrying a target id, a coin amount and a message
 * alongside the challenge instance id. Setters return the same request so they can be chained
 * before sending, and the reply becomes a LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogChallengeEventRequest_SendInviteDiscover : GSTypedRequest<LogChallengeEventRequest_SendInviteDiscover, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_SendInviteDiscover() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "SendInviteDiscover");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_SendInviteDiscover SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_SendInviteDiscover Set_target_id(string value)
		{
			request.AddString("target_id", value);
			return this;
		}
		
		/// <summary>
		/// The coin amount is a long sent through AddNumber. No bounds or sign check is made here.
		/// </summary>
		public LogChallengeEventRequest_SendInviteDiscover Set_coin(long value)
		{
			request.AddNumber("coin", value);
			return this;
		}
		
		/// <summary>
		/// The message text is added as given.
		/// </summary>
		public LogChallengeEventRequest_SendInviteDiscover Set_message(string value)
		{
			request.AddString("message", value);
			return this;
		}
	}
}
