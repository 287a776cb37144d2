/*
 * Reports a "SendItem" event within a challenge instance, with a target player id and a numeric
 * item id chained onto the request. The reply is wrapped as a LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogChallengeEventRequest_SendItem : GSTypedRequest<LogChallengeEventRequest_SendItem, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_SendItem() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "SendItem");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_SendItem SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		/// <summary>
		/// This event names its target "target_player_id", which differs from the "target_id" and
		/// "targetId" keys used by other events.
		/// </summary>
		public LogChallengeEventRequest_SendItem Set_target_player_id(string value)
		{
			request.AddString("target_player_id", value);
			return this;
		}
		
		/// <summary>
		/// item_id is numeric, unlike the string gift_id of SendGift.
		/// </summary>
		public LogChallengeEventRequest_SendItem Set_item_id(long value)
		{
			request.AddNumber("item_id", value);
			return this;
		}
	}
}
