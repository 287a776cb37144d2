/*
 * Builds a LogEventRequest with eventKey updatePlayerInfo set in the constructor and no challenge
 * instance. Chained setters add profile fields: strings through AddString, longs through
 * AddNumber, and interesting as a nested GSData object. BuildResponse wraps the reply as a
 * LogEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Requests;
	using GameSparks.Api.Responses;
	using GameSparks.Api.Messages;
	
	public class LogEventRequest_updatePlayerInfo : GSTypedRequest<LogEventRequest_updatePlayerInfo, LogEventResponse>
	{		
		public LogEventRequest_updatePlayerInfo() : base("LogEventRequest")
		{
			request.AddString("eventKey", "updatePlayerInfo");
		}

		override protected GSTypedResponse BuildResponse(GSObject response)
		{
            return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_updatePlayerInfo Set_displayName( string value )
		{
			request.AddString("displayName", value);
			return this;
		}
		
		/// <summary>
		/// gender, age, isCostGem and genderFollow take long values sent as numbers, with no range
		/// check here.
		/// </summary>
		public LogEventRequest_updatePlayerInfo Set_gender( long value )
		{
			request.AddNumber("gender", value);
			return this;
		}
		
		public LogEventRequest_updatePlayerInfo Set_age( long value )
		{
			request.AddNumber("age", value);
			return this;
		}
		
		public LogEventRequest_updatePlayerInfo Set_isCostGem( long value )
		{
			request.AddNumber("isCostGem", value);
			return this;
		}
		
		public LogEventRequest_updatePlayerInfo Set_about( string value )
		{
			request.AddString("about", value);
			return this;
		}
		
		/// <summary>
		/// Sent as a nested object, so the fields inside the GSData go under interesting rather
		/// than as a flat string.
		/// </summary>
		public LogEventRequest_updatePlayerInfo Set_interesting( GSData value )
		{
			request.AddObject("interesting", value);
			return this;
		}
		
		public LogEventRequest_updatePlayerInfo Set_genderFollow( long value )
		{
			request.AddNumber("genderFollow", value);
			return this;
		}
		
	}
}
