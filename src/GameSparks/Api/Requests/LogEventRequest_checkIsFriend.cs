/*
 * Builds the checkIsFriend event as a plain LogEventRequest only, with its target under targetId
 * and the reply wrapped in LogEventResponse.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.Api.Messages;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_checkIsFriend : GSTypedRequest<LogEventRequest_checkIsFriend,LogEventResponse>
	{
		public LogEventRequest_checkIsFriend() : base("LogEventRequest"){
			request.AddString("eventKey", "checkIsFriend");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_checkIsFriend Set_targetId( string value )
		{
			request.AddString( "targetId", value );
			return this;
		}
	}
}
