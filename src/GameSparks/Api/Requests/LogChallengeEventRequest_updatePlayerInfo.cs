/*
 * Builds a LogChallengeEventRequest with eventKey updatePlayerInfo set in the constructor. Chained
 * setters add profile fields to the same request: strings through AddString, numbers through
 * AddNumber, and interesting as a nested GSData object. BuildResponse wraps the reply as a
 * LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	using GameSparks.Api.Messages;
	
	public class LogChallengeEventRequest_updatePlayerInfo : GSTypedRequest<LogChallengeEventRequest_updatePlayerInfo, LogChallengeEventResponse>
	{		
		public LogChallengeEventRequest_updatePlayerInfo() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "updatePlayerInfo");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
            return new LogChallengeEventResponse((GSData)response);
		}
		
		public LogChallengeEventRequest_updatePlayerInfo SetChallengeInstanceId( string challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		
		public LogChallengeEventRequest_updatePlayerInfo Set_displayName( string value )
		{
			request.AddString("displayName", value);
			return this;
		}
		
		/// <summary>
		/// gender, age, isCostGem and genderFollow take long values and are sent as numbers, with
		/// no range check here.
		/// </summary>
		public LogChallengeEventRequest_updatePlayerInfo Set_gender( long value )
		{
			request.AddNumber("gender", value);
			return this;
		}
		
		public LogChallengeEventRequest_updatePlayerInfo Set_age( long value )
		{
			request.AddNumber("age", value);
			return this;
		}
		
		public LogChallengeEventRequest_updatePlayerInfo Set_isCostGem( long value )
		{
			request.AddNumber("isCostGem", value);
			return this;
		}
		
		public LogChallengeEventRequest_updatePlayerInfo Set_about( string value )
		{
			request.AddString("about", value);
			return this;
		}
		
		/// <summary>
		/// Adds value as a nested object rather than a string, so the GSData's own fields are sent
		/// under interesting.
		/// </summary>
		public LogChallengeEventRequest_updatePlayerInfo Set_interesting( GSData value )
		{
			request.AddObject("interesting", value);
			return this;
		}
		
		public LogChallengeEventRequest_updatePlayerInfo Set_genderFollow( long value )
		{
			request.AddNumber("genderFollow", value);
			return this;
		}
		
	}
}
