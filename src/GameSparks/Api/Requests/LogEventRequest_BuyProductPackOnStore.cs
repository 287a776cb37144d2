/*
 * Builds the BuyProductPackOnStore event as a plain LogEventRequest and as a
 * LogChallengeEventRequest. Each constructor sets the request type and the eventKey. Three chained
 * setters then add the store, the receipt and the pack id, each returning this. BuildResponse
 * casts the raw reply to GSData and wraps it.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.Api.Messages;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_BuyProductPackOnStore : GSTypedRequest<LogEventRequest_BuyProductPackOnStore,LogEventResponse>
	{
		public LogEventRequest_BuyProductPackOnStore() : base("LogEventRequest"){
			request.AddString("eventKey", "BuyProductPackOnStore");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		/// <summary>
		/// The key is Store with a capital S, while the other two keys of this event start in lower
		/// case.
		/// </summary>
		public LogEventRequest_BuyProductPackOnStore Set_Store( string value )
		{
			request.AddString( "Store", value );
			return this;
		}
	
		/// <summary>
		/// Sends the receipt as a plain string under receipt; no checks are made here.
		/// </summary>
		public LogEventRequest_BuyProductPackOnStore Set_receipt( string value )
		{
			request.AddString( "receipt", value );
			return this;
		}
	
		/// <summary>
		/// The key is packID, not the pack_id used by BuyProductByLike.
		/// </summary>
		public LogEventRequest_BuyProductPackOnStore Set_packID( string value )
		{
			request.AddString( "packID", value );
			return this;
		}
	}

	public class LogChallengeEventRequest_BuyProductPackOnStore : GSTypedRequest<LogChallengeEventRequest_BuyProductPackOnStore, LogChallengeEventResponse> 
	{ 
		public LogChallengeEventRequest_BuyProductPackOnStore() : base("LogChallengeEventRequest"){ 
			request.AddString("eventKey", "BuyProductPackOnStore"); 
		} 
		
		override protected GSTypedResponse BuildResponse(GSObject response) 
		{ 
			return new LogChallengeEventResponse((GSData)response); 
		} 

		public LogChallengeEventRequest_BuyProductPackOnStore SetChallengeInstanceId( string challengeInstanceId )  
		{ 
			request.AddString("challengeInstanceId", challengeInstanceId); 
			return this; 
		} 

		/// <summary>
		/// Same three keys as the plain request: Store, receipt and packID.
		/// </summary>
		public LogChallengeEventRequest_BuyProductPackOnStore Set_Store( string value )
		{
			request.AddString( "Store", value );
			return this;
		}
	
		public LogChallengeEventRequest_BuyProductPackOnStore Set_receipt( string value )
		{
			request.AddString( "receipt", value );
			return this;
		}
	
		public LogChallengeEventRequest_BuyProductPackOnStore Set_packID( string value )
		{
			request.AddString( "packID", value );
			return this;
		}
	}
}
