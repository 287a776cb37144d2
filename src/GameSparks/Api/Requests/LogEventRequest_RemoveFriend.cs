using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	/// <summary>
	/// Ends the friendship with friendId, on both sides.
	/// </summary>
	public class LogEventRequest_RemoveFriend : GSTypedRequest<LogEventRequest_RemoveFriend, LogEventResponse>
	{
		public LogEventRequest_RemoveFriend() : base("LogEventRequest")
		{
			request.AddString("eventKey", "RemoveFriend");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

		/// <summary>
		/// The key is friendId, as in the GetFriendRequests answer.
		/// </summary>
		public LogEventRequest_RemoveFriend Set_friendId(string value)
		{
			request.AddString("friendId", value);
			return this;
		}
	}
}
