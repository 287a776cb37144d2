/*
 * Logs a "LikePlayer" event outside any challenge: the base request is "LogEventRequest", there is
 * no instance id, and the reply becomes a LogEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	
	public class LogEventRequest_LikePlayer : GSTypedRequest<LogEventRequest_LikePlayer, LogEventResponse>
	{
		public LogEventRequest_LikePlayer() : base("LogEventRequest")
		{
			request.AddString("eventKey", "LikePlayer");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		/// <summary>
		/// target_id is the only payload field.
		/// </summary>
		public LogEventRequest_LikePlayer Set_target_id(string value)
		{
			request.AddString("target_id", value);
			return this;
		}
	}
}
