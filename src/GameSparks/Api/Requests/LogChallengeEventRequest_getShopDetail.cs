/*
 * Asks for shop details through a "getShopDetail" challenge event. The only extra field is a
 * numeric type, and the reply comes back as a LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogChallengeEventRequest_getShopDetail : GSTypedRequest<LogChallengeEventRequest_getShopDetail, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_getShopDetail() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "getShopDetail");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_getShopDetail SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		/// <summary>
		/// The type is a long sent as a number.
		/// </summary>
		public LogChallengeEventRequest_getShopDetail Set_type(long value)
		{
			request.AddNumber("type", value);
			return this;
		}
	}
}
