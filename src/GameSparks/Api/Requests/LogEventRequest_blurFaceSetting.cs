/*
 * Builds the blurFaceSetting event as a plain LogEventRequest and as a LogChallengeEventRequest.
 * Each constructor sets the request type and the eventKey. Chained setters add a string target and
 * a numeric setting, each returning this. BuildResponse casts the raw reply to GSData and wraps it
 * in the matching response type.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.Api.Messages;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_blurFaceSetting : GSTypedRequest<LogEventRequest_blurFaceSetting,LogEventResponse>
	{
		public LogEventRequest_blurFaceSetting() : base("LogEventRequest"){
			request.AddString("eventKey", "blurFaceSetting");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		/// <summary>
		/// The target goes under targetId, in camel case, unlike the target_id of the unblock and
		/// matching requests.
		/// </summary>
		public LogEventRequest_blurFaceSetting Set_targetId( string value )
		{
			request.AddString( "targetId", value );
			return this;
		}
	
		/// <summary>
		/// SettingNum is sent as a long through AddNumber, and its key starts with a capital S.
		/// </summary>
		public LogEventRequest_blurFaceSetting Set_SettingNum( long value )
		{
			request.AddNumber( "SettingNum", value );
			return this;
		}
	}

	public class LogChallengeEventRequest_blurFaceSetting : GSTypedRequest<LogChallengeEventRequest_blurFaceSetting, LogChallengeEventResponse> 
	{ 
		public LogChallengeEventRequest_blurFaceSetting() : base("LogChallengeEventRequest"){ 
			request.AddString("eventKey", "blurFaceSetting"); 
		} 
		
		override protected GSTypedResponse BuildResponse(GSObject response) 
		{ 
			return new LogChallengeEventResponse((GSData)response); 
		} 

		public LogChallengeEventRequest_blurFaceSetting SetChallengeInstanceId( string challengeInstanceId )  
		{ 
			request.AddString("challengeInstanceId", challengeInstanceId); 
			return this; 
		} 

		public LogChallengeEventRequest_blurFaceSetting Set_targetId( string value )
		{
			request.AddString( "targetId", value );
			return this;
		}
	
		public LogChallengeEventRequest_blurFaceSetting Set_SettingNum( long value )
		{
			request.AddNumber( "SettingNum", value );
			return this;
		}
	}
}
