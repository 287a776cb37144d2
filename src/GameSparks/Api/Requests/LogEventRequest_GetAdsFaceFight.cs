/*
 * Builds a typed LogEventRequest with the fixed event key GetAdsFaceFight and no other fields.
 */
namespace GameSparks.Api.Requests
{	
	public class LogEventRequest_GetAdsFaceFight : GameSparks.Core.GSTypedRequest<LogEventRequest_GetAdsFaceFight, GameSparks.Api.Responses.LogEventResponse>
	{
		public LogEventRequest_GetAdsFaceFight() : base("LogEventRequest")
		{
			request.AddString("eventKey", "GetAdsFaceFight");
		}

		protected override GameSparks.Core.GSTypedResponse BuildResponse (GameSparks.Core.GSObject response)
		{
			// The as cast gives null when the reply is not GSData.
			return new GameSparks.Api.Responses.LogEventResponse(response as GameSparks.Core.GSData);
		}
	}
}
