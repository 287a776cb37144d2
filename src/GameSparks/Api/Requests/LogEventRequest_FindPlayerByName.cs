/*
 * Builds a LogEventRequest whose event key is fixed to FindPlayerByName, with no challenge
 * instance id. Set_displayName adds the name as a string field and returns this instance for
 * chaining.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_FindPlayerByName : GSTypedRequest<LogEventRequest_FindPlayerByName, LogEventResponse>
	{
		public LogEventRequest_FindPlayerByName() : 
				base("LogEventRequest")
		{
			request.AddString("eventKey", "FindPlayerByName");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

		
		public LogEventRequest_FindPlayerByName Set_displayName( string value )
		{
			request.AddString("displayName", value);
			return this;
		}
	}
}
