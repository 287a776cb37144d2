using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	/// <summary>
	/// Asks for the avatar URL of playerID at a given size; the answer is ScriptData "URL".
	/// </summary>
	public class LogEventRequest_GetAvatarURL : GSTypedRequest<LogEventRequest_GetAvatarURL, LogEventResponse>
	{
		public LogEventRequest_GetAvatarURL() : base("LogEventRequest")
		{
			request.AddString("eventKey", "GetAvatarURL");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

		public LogEventRequest_GetAvatarURL Set_playerID(string value)
		{
			request.AddString("playerID", value);
			return this;
		}

		/// <summary>
		/// The wanted image size in pixels, sent as a number.
		/// </summary>
		public LogEventRequest_GetAvatarURL Set_size(long value)
		{
			request.AddNumber("size", value);
			return this;
		}
	}
}
