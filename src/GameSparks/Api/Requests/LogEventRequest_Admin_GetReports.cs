/*
 * Builds the Admin_GetReports event as a plain LogEventRequest and as a LogChallengeEventRequest.
 * Neither carries any data beyond the eventKey set in its constructor, plus a challenge instance
 * id for the challenge form. BuildResponse casts the raw reply to GSData and wraps it in the
 * matching response type.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.Api.Messages;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_Admin_GetReports : GSTypedRequest<LogEventRequest_Admin_GetReports,LogEventResponse>
	{
		public LogEventRequest_Admin_GetReports() : base("LogEventRequest"){
			request.AddString("eventKey", "Admin_GetReports");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
	}

	public class LogChallengeEventRequest_Admin_GetReports : GSTypedRequest<LogChallengeEventRequest_Admin_GetReports, LogChallengeEventResponse> 
	{ 
		public LogChallengeEventRequest_Admin_GetReports() : base("LogChallengeEventRequest"){ 
			request.AddString("eventKey", "Admin_GetReports"); 
		} 
		
		override protected GSTypedResponse BuildResponse(GSObject response) 
		{ 
			return new LogChallengeEventResponse((GSData)response); 
		} 

		/// <summary>
		/// Returns this, so the call can be chained before sending.
		/// </summary>
		public LogChallengeEventRequest_Admin_GetReports SetChallengeInstanceId( string challengeInstanceId )  
		{ 
			request.AddString("challengeInstanceId", challengeInstanceId); 
			return this; 
		} 
	}
}
