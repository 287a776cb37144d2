/*
 * Issues a challenge event keyed "getRequestFriendList" that carries a group string next to the
 * challenge instance id. The reply is cast to GSData and wrapped in a LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogChallengeEventRequest_getRequestFriendList : GSTypedRequest<LogChallengeEventRequest_getRequestFriendList, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_getRequestFriendList() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "getRequestFriendList");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_getRequestFriendList SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		/// <summary>
		/// The group value is sent as plain text.
		/// </summary>
		public LogChallengeEventRequest_getRequestFriendList Set_group(string value)
		{
			request.AddString("group", value);
			return this;
		}
	}
}
