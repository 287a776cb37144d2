/*
 * Posts a chat message as a "sendChatMessage" challenge event. The caller chains in the instance
 * id, a player id, the message text and a numeric last-message time, and the reply is wrapped as a
 * LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogChallengeEventRequest_sendChatMessage : GSTypedRequest<LogChallengeEventRequest_sendChatMessage, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_sendChatMessage() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "sendChatMessage");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_sendChatMessage SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_sendChatMessage Set_player_id(string value)
		{
			request.AddString("player_id", value);
			return this;
		}
		
		public LogChallengeEventRequest_sendChatMessage Set_message(string value)
		{
			request.AddString("message", value);
			return this;
		}
		
		/// <summary>
		/// lastMsgTime is a long sent as a number. This code does not fix its unit or range.
		/// </summary>
		public LogChallengeEventRequest_sendChatMessage Set_lastMsgTime(long value)
		{
			request.AddNumber("lastMsgTime", value);
			return this;
		}
	}
}
