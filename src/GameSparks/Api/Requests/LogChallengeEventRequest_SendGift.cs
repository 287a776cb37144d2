/*
 * Reports a "SendGift" challenge event. The fixed event key plus the chained instance id, target
 * id and gift id make up the request, and the reply is wrapped as a LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogChallengeEventRequest_SendGift : GSTypedRequest<LogChallengeEventRequest_SendGift, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_SendGift() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "SendGift");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_SendGift SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_SendGift Set_target_id(string value)
		{
			request.AddString("target_id", value);
			return this;
		}
		
		/// <summary>
		/// gift_id is a string here, while SendItem sends its item_id as a number.
		/// </summary>
		public LogChallengeEventRequest_SendGift Set_gift_id(string value)
		{
			request.AddString("gift_id", value);
			return this;
		}
	}
}
